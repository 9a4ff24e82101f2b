// Stand-in for NGUI's UIGrid: lays out its active children in rows of cells.
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Children per row; 0 puts them all in one row.
	public int maxPerLine = 0;
	// When set, the grid is laid out on its next Update.
	public bool repositionNow = false;

	void Update () {
		if (repositionNow) {
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition () {
		int i = 0;
		foreach (Transform child in transform) {
			if (!child.gameObject.activeSelf)
				continue;
			int col = maxPerLine > 0 ? i % maxPerLine : i;
			int row = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(col * cellWidth, -row * cellHeight, 0f);
			i++;
		}
	}
}
