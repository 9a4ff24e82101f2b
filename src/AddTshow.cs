/*
 * Attaches TshowNew to the shared human object on Awake and hands it these path points.
 */
using UnityEngine;

public class AddTshow : MonoBehaviour {

	public Transform[] paths;
	// Use this for initialization
	void Awake () {
		TshowNew tn = HumanUserControlInfo.humanObj.AddComponent<TshowNew>();
		tn.paths = paths;
	}
}
