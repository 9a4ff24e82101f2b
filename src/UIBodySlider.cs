/*
 * Routes a body slider's changes to ModelManage.ChangeBody and then refreshes the displayed value.
 * Components are cached in Awake. If the cache is empty, ChangBody fetches them from the passed
 * object and returns without reshaping, so that call only fills the cache.
 */
using UnityEngine;

public class UIBodySlider : MonoBehaviour {

	UISlider uis;
	UISetBodySlider uisbs;

	void Awake(){
		uis = this.GetComponent<UISlider> ();
		uisbs = this.GetComponent<UISetBodySlider> ();
	}
	void AddEvent(){
		EventDelegate ed = new EventDelegate(this,"ChangBody");
		ed.parameters [0] = new EventDelegate.Parameter(this.gameObject,"param");
		UISlider uib = this.GetComponent<UISlider>();
		uib.onChange.Add (ed);
	}

	public void ChangBody(GameObject slider){
		
		if(null == uis){
			uis = slider.GetComponent<UISlider>();
			if(null == uis)
				Debug.LogError(slider.name + "物体对象未获得UISlider脚本!!");
			
			uisbs = slider.GetComponent<UISetBodySlider>();
			if(null == uisbs)
				Debug.LogError(slider.name + "物体对象未获得UISetBodySlider脚本!!");
			return;
		}
		ModelManage.Instance.ChangeBody(uisbs,uis);
		//显示具体数值：
		uisbs.ChangeCurValue ();
	}
	public void Reset () {
		if (null == uisbs) {
			return;
		}
		ModelManage.Instance.ChangeBody(uisbs,uis);
		//显示具体数值：
		uisbs.ChangeCurValue ();
	}
}
