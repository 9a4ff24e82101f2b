/*
 * Awake publishes the instance, gives the "pingbi" object to UIManager as the overlay and adds
 * DownLoadAssets here. DownloadHuman needs the figure address set first.
 */
using UnityEngine;

/// <summary>
/// 挂在场景的"Manage"物体上：加载时的屏蔽物体和资源下载
/// </summary>
public class Manage : MonoBehaviour {

	public static Manage instance;

	void Awake(){
		instance = this;
		UIManager.pingbi = GameObject.Find("pingbi");
		gameObject.AddComponent<DownLoadAssets>();
	}

	//显示或隐藏屏蔽物体
	public void IsLoadAssets(bool op){
		UIManager.IsLoadAssets(op);
	}

	//下载人物模型
	public void DownloadHuman(){
		DownLoadAssets.instance.GetHumanModel(HumanUserControlInfo.info.womanPathDefault);
	}
}
