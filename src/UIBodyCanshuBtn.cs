/*
 * One second after Start, an object named Content2 hides itself; ShowBodyInfo shows the given
 * content and hides the button's parent.
 */
using UnityEngine;

public class UIBodyCanshuBtn : MonoBehaviour {
	// Use this for initialization
	void Start () {
		this.Invoke ("HideContent2", 1);
	}
	private void HideContent2(){
		if(this.name == "Content2"){
			gameObject.SetActive(false);
		}
	}

	public void ShowBodyInfo(GameObject btn,GameObject contentObj){
		contentObj.SetActive (true);
		btn.transform.parent.gameObject.SetActive (false);
		
	}
}
