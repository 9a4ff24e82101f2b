/*
 * Caches itself as the static instance in Start and finds two scene points by name. ItweenMoveTo
 * tweens the camera linearly after a 0.5 s delay. The first completion sends it once more, to
 * CameraPoint0 over 2.5 s, and later completions do nothing.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	public static CameraMove instance;
	public Transform cameraPoint0;
	public Transform cameraPoint1;
	bool isAgain = true;
	// Use this for initialization
	void Start () {
		instance = this;
		cameraPoint0 = GameObject.Find("CameraPoint0").transform;
		cameraPoint1 = GameObject.Find("CameraPoint1").transform;
	}
	
	public void ItweenMoveTo(float needTime,Transform tran){
		iTween.MoveTo(gameObject,iTween.Hash("position",tran,"delay",0.5f,"time",needTime,
		                                     "easetype",iTween.EaseType.linear,
		                                     "oncomplete","OncompleteMove"));
	}
	
	void OncompleteMove(){
		if(isAgain){
			ItweenMoveTo(2.5f,cameraPoint0);
			isAgain = false;
		}
	}
}
