// Stand-in for NGUI's UILabel: only the text it shows (empty at first, as NGUI's).
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}
