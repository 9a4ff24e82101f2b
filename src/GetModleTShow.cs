/*
 * A static constructor attaches the single instance to the human object and keeps that object
 * across scene loads. LoadLevel(0) reports the show's end before loading.
 */
using UnityEngine;

public class GetModleTShow : MonoBehaviour {// Use this for initialization

	static GetModleTShow(){
		instance = HumanUserControlInfo.humanObj.AddComponent<GetModleTShow>();
		DontDestroyOnLoad(HumanUserControlInfo.humanObj);
	}

	public static GetModleTShow instance;
	//退出的类型
	public void LoadLevel (int index) {
		if(index == 0){
			SendScript.TShowGameOver ();
		}
		Application.LoadLevel(index);
	}
}
