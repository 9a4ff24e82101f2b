/*
 * Requests more pictures once, when the scroll bar sits at its end with a bar size of at most
 * 0.44. While that request is pending, it spins a fill-loader sprite. isSend is static and is set
 * back to true by UIClothLoad.UILoadPic.
 */
using UnityEngine;

public class ScrollEvent : MonoBehaviour {

	UIScrollBar _uisBar;
	// Use this for initialization
	void Start () {
		_uisBar = this.GetComponent<UIScrollBar>();
	}
	public static bool isSend = true;
	public void ValueChange(){
		if(isSend && _uisBar.value == 1f && _uisBar.barSize <= 0.44f){
			SendScript.SendRequestPic(string.Empty);
			isSend = false;
		}
	}

	public UISprite uisprite;
	void Update(){
		if(isSend){
			uisprite.fillAmount = 0;
			return;
		}
		if(null == uisprite){
			Debug.LogError("uisprite 加载动画对象为空！！");
		}
		uisprite.fillAmount -= Time.deltaTime;
		if(uisprite.fillAmount <= 0){
			uisprite.fillAmount = 1;
		}
	}
}
