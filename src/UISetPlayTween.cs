/*
 * Gathers every UIPlayTween under this object at Start, then plays them all, forward when op is
 * true, on each left mouse press anywhere.
 */
using UnityEngine;
public class UISetPlayTween : MonoBehaviour {

    public UIPlayTween[] uiPlayS;
    public bool op = true;
	void Start () {
        uiPlayS = GetComponentsInChildren<UIPlayTween>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            for (int i = 0; i < uiPlayS.Length; i++)
            {
                uiPlayS[i].Play(op);
            }
        }
	}
}
