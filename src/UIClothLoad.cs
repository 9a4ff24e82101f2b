/*
 * Fills the scene's UIGrid with picture items built from the item prefab and starts their texture
 * downloads. UILoadPic parses a JSON list into HumanUserControlInfo.clothInfo, re-enables scroll
 * paging, records the count and starts the first download through DownLoadAssets. An item carries
 * either just a name or a UIPictureInfo copied from the cloth data, with a click that loads that
 * cloth. The grid references are static, so the delete helpers work only after some instance has
 * run Awake.
 */
using UnityEngine;
using LitJson;

public class UIClothLoad : MonoBehaviour {

	public void Awake(){
		Init();
	}

	/// <summary>
	/// ngui_grid and ngui_ui_grid are static and set only here, from Awake.
	/// </summary>
	private void Init(){
		ngui_grid = GameObject.Find("UIGrid");
		if(null == ngui_grid){
			Debug.LogError("UIGrid 对象未找到！！");
		}

		ngui_ui_grid = ngui_grid.GetComponent<UIGrid>();
		if(null == ngui_ui_grid){
			Debug.LogError("UIGrid 脚本未找到！！");
		}
	}

	private static GameObject ngui_grid;
	private static UIGrid ngui_ui_grid;
	private JsonData jsonData;
	/// <summary>
	/// 重新布局
	/// </summary>
	public void ReUIPosition(Texture _texture,string picName){
		GameObject item =  NGUITools.AddChild(ngui_grid, (GameObject)Resources.Load("item"));
		item.name = picName;
		UITexture ut = item.GetComponent<UITexture>();

		if(null == _texture){
			Debug.LogError("图片加载失败!!");
		}
		ut.mainTexture = _texture;
		// repositionNow makes NGUI lay out the grid's children again on its next update.
		ngui_ui_grid.repositionNow = true;
	}
	/// <summary>
	/// 重新布局
	/// </summary>
	public void ReUIPosition(Texture _texture,ClothModelMapPicInfo _info){
		GameObject item =  NGUITools.AddChild(ngui_grid, (GameObject)Resources.Load("item"));
		item.name = _info.mod_url;
		UITexture ut = item.GetComponent<UITexture>();
		
		if(null == _texture){
			Debug.LogError("图片加载失败!!");
		}
		ut.mainTexture = _texture;

		// Copies the cloth data onto the item so that a click hands ModelManage.LoadClothModel an
		// object that carries its goods and model ids.
		UIPictureInfo _uipInfo = item.AddComponent<UIPictureInfo>();
		_uipInfo.goods_id = _info.goods_id;
		_uipInfo.type = _info.type;
		_uipInfo.mod_id = _info.mod_id;
		_uipInfo.ui_url = _info.ui_url;
		_uipInfo.mod_url = _info.mod_url;
		UIEventListener.Get(item).onClick = ModelManage.Instance.LoadClothModel;

		ngui_ui_grid.repositionNow = true;
	}
	/// <summary>
	/// 在UIGrid上加载图片，并且设置大小
	/// </summary>
	public void StartMatchPicShowUI(Texture _pic,string _name){
		ReUIPosition(_pic,_name);
	}

	public void StartMatchPicShowUI(Texture _pic,ClothModelMapPicInfo _info){
		ReUIPosition (_pic, _info);
	}

	public int curIndex;
	public static void DeleteLoadedPicObj(int index)
	{
		// An index outside the child range throws from GetChild.
		GameObject obj = ngui_grid.transform.GetChild(index).gameObject;
		if(obj == null){
			return;
		}
		GameObject.DestroyImmediate(obj);
		ngui_ui_grid.Reposition();
	}

	public static void DeleteLoadedPicObj(){
		Transform[] childarr = ngui_grid.GetComponentsInChildren<Transform>();
		// Index 0 is the grid's own transform, which the loop skips.
		for(int i = 1; i < childarr.Length; i++){
			GameObject.DestroyImmediate (childarr[i].gameObject);
			ngui_ui_grid.Reposition ();
		}
	}
	/// <summary>
	/// 下载图片数组里的图片
	/// </summary>
	public void UILoadPic(string json){
		HumanUserControlInfo.clothInfo = JsonMapper.ToObject<System.Collections.Generic.List<ClothModelMapPicInfo>>(json);
		ScrollEvent.isSend = true;
		UIManager.receivePicCount = HumanUserControlInfo.clothInfo.Count;
		curIndex = 0;
		StartLoadPic (curIndex);
	}

	public void StartLoadPic(int index){
		// An empty list starts no download.
		if (HumanUserControlInfo.clothInfo.Count == 0) {
			return;
		}
		ClothModelMapPicInfo info = HumanUserControlInfo.clothInfo [index];
		string picurl = info.ui_url;
		DownLoadAssets.instance.GetTextureObject (picurl);
	}
}
