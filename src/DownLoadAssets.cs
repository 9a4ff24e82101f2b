/*
 * Runs three downloads as coroutines, reached through the static instance set in Awake. The figure
 * download instantiates the bundle's main asset, names it, stores it as
 * HumanUserControlInfo.humanObj, maps it, lifts the loading overlay, then wears any single item
 * the app sent early. Thumbnails load one at a time, each finished one starting the next until
 * receivePicCount; a garment download ends in ClothType.AddCloth.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 下载人物模型、缩略图和服装模型
/// </summary>
public class DownLoadAssets : MonoBehaviour {

	public static DownLoadAssets instance;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// 下载人物模型
	/// </summary>
	public void GetHumanModel(string path){
		StartCoroutine(LoadHumanModel(path));
	}

	IEnumerator LoadHumanModel(string path){
		WWW www = new WWW(path);
		yield return www;
		// A failed download is only logged, and the blocking overlay stays.
		if(www.error != null){
			Debug.LogError(www.error);
			yield break;
		}
		GameObject human = Instantiate(www.assetBundle.mainAsset) as GameObject;
		human.name = HumanUserControlInfo.humanName;
		// Set before WearSingleGoods, so an item the app sends from now on is worn at once by
		// HumanInfo's setter.
		HumanUserControlInfo.humanObj = human;
		ModelManage.Instance.HumanModelMap(human);
		//相机获取人物骨骼，第一次加载后就可以拉近
		CameraOrbit co = Object.FindObjectOfType<CameraOrbit>();
		if(co != null){
			co.InitHumanBone();
		}
		UIManager.isLoadedClothModel = true;
		Manage.instance.IsLoadAssets(false);
		//穿上APP先传来的单件服装
		HumanUserControlInfo.info.WearSingleGoods();
	}

	/// <summary>
	/// 下载缩略图，显示后下载下一张，直到receivePicCount张
	/// </summary>
	public void GetTextureObject(string url){
		StartCoroutine(LoadTextureObject(url));
	}

	IEnumerator LoadTextureObject(string url){
		WWW www = new WWW(url);
		yield return www;
		UIClothLoad uiClothload = UIManager.uiClothload;
		// Picture number curIndex is paired with record number curIndex, and only then is the
		// index advanced.
		uiClothload.StartMatchPicShowUI(www.texture, HumanUserControlInfo.clothInfo[uiClothload.curIndex]);
		uiClothload.curIndex++;
		if(uiClothload.curIndex < UIManager.receivePicCount){
			uiClothload.StartLoadPic(uiClothload.curIndex);
		}
	}

	/// <summary>
	/// 下载服装模型，交给ClothType穿上
	/// </summary>
	public void GetClothModel(ClothModelMapPicInfo info){
		StartCoroutine(LoadClothModel(info));
	}

	IEnumerator LoadClothModel(ClothModelMapPicInfo info){
		WWW www = new WWW(info.mod_url);
		yield return www;
		if(www.error != null){
			Debug.LogError(www.error);
			yield break;
		}
		GameObject obj = Instantiate(www.assetBundle.mainAsset) as GameObject;
		SendScript.clothType.AddCloth(obj, info);
	}
}
