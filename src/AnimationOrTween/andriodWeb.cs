/*
 * Loads what a clothing view needs when the component wakes. If no human model exists yet, it
 * starts coroutines that fetch a version number and a model address over HTTP; otherwise it reuses
 * and resets the existing model. Start then paints clothBg with a background texture, either the
 * one cached in SendScript.bgTexture or one downloaded from a URL returned by a first request.
 * Public string methods hand body JSON, garment JSON or a background URL to HumanUserControlInfo
 * or to the texture loader. AddCutOutShader is the shared last step for every background.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;  
public class andriodWeb : MonoBehaviour {

	
	public GameObject clothBg;

	 static public string clothID;                         //  穿戴服装ID
	 string Path;

	//映射交互接口
    string requestPath ;

	void Awake()
	{
		InitData();
	}
	
	void InitData()
	{
		HumanUserControlInfo.humanName = goods_name.userType;          //  设置人物模型的名字
		if(HumanUserControlInfo.humanObj == null)               //  选择模型的方式
		{
			// The two requests run concurrently and HumanModel does not wait for AskVersion, so
			// their results can arrive in either order.
			Manage.instance.IsLoadAssets(true);
			StartCoroutine(AskVersion("http://api.shop.example/mod_version"));           //  服装版本
            StartCoroutine(HumanModel("http://api.shop.example/android_mod"));				              //  人物模型
		}
		else if(HumanUserControlInfo.humanObj != null)
		{
			// An existing model is kept: the management script is added again and the model reset,
			// with no network request.
			UIManager.AddModelManageScript();
			HumanUserControlInfo.ResetHuman();
		}
	}

	void Start()
	{	
		// A texture cached by an earlier load is reused; otherwise the background address is
		// fetched first.
		if(SendScript.bgTexture != null && clothBg != null)
			{
			   AddCutOutShader(clothBg,SendScript.bgTexture);
			}
		else{
			    StartCoroutine(downLoadBackground("http://api.shop.example/unity/shop/background"));
		}
	}

	IEnumerator AskVersion(string url){                        //  下载 版本


		WWW www = new WWW(url);
		yield return www;
		// mm becomes the parsed version on success; on every failure path the stored "vision"
		// value is read instead, which is 0 when nothing has been saved.
		int mm = 0;
		 if (www.isDone && www.error == null) 
		 {
			string version = www.text;
            bool op = int.TryParse (version, out mm); 
            if (op) {
            
					PlayerPrefs.SetInt("vision",int.Parse(version));
				} 
			else {                                                     // 如果没有的话把上一回的数据取出来取不到就是零
			
						mm = PlayerPrefs.GetInt("vision");
						// mm++ passes the old value, so the saved version is written back
						// unchanged.
						PlayerPrefs.SetInt("vision", mm++);
				}
			}
		else {
				mm = PlayerPrefs.GetInt("vision");					   // 版本号请求不到使用上一个版本，但是要是第一次打开的话就是0
				PlayerPrefs.SetInt("vision", mm++);
			}	
	}



	IEnumerator HumanModel(string url)                                  //  下载 异步
	{
		WWW www = new WWW(url);
		yield return www;

		// An error is only logged; its text is never taken as the model path.
		if (www.error != null) 
		{
			Debug.LogError(www.error);
		}

		if (www.isDone && www.error == null) {
            
			// The response body is the model's download address, not the model itself; it is kept
			// both in memory and in PlayerPrefs under "humanInfo".
			string humanPath = www.text;
			print ("模型的下载地址:" + humanPath);
			 HumanUserControlInfo.info.womanPathDefault = humanPath;
			
				PlayerPrefs.SetString("humanInfo",humanPath);
			// The download, the management script and the loaded notice follow only when no model
			// exists at this point.
			if(HumanUserControlInfo.humanObj == null){   
					Manage.instance.DownloadHuman();
					UIManager.AddModelManageScript();
					SendScript.LoadHumanOver();                                //网页打开确认发送已经加载过身体，与加载情况检测一起使用
				}
		}
	}



	public void androidComeBodyInfo(string jsonStr)						//  bodyJson  回调方法 
	{

		// Null, the empty string and the literal texts "null" and "[]" are rejected; for example
		// "[]" only logs an error and leaves the stored body info as it was.
		if(jsonStr !=null && string.Empty != jsonStr && "null" != jsonStr && "[]" != jsonStr)
		{
			HumanUserControlInfo.info.SetmobileRegisterInfo(jsonStr);
		}
		else{
			Debug.LogError("身体参数为null");
		}
	}

	public void androidComing(string jsonstr)							//  未关闭APP单件服装 无关身体信息回调
	{
		// Any non-null string is stored as it is, including an empty one, with none of the content
		// checks androidComeBodyInfo makes.
		if(jsonstr != null)
		HumanUserControlInfo.info.singleGoodsJson = jsonstr;
	}

	IEnumerator downLoadModel(string url)								 //  下载单件服装
	{	
		WWW www = new WWW(url);
		yield return www;

		if (www.error != null) 
		{
			Debug.LogError(www.error);
		}
		if (www.isDone && www.error == null) {
			// The whole response text replaces singleGoodsJson; on an error the previous value
			// stays.
			HumanUserControlInfo.info.singleGoodsJson = www.text;
		}
	}




	public void mobileWebBgTextrue(string url)							//   android请求服务器获取背景图片
	{
		// The url here must point straight at the image; downLoadBackground is the route for a URL
		// whose response is the image address.
		StartCoroutine(LoadMainTextureObject(url));
	}

	//安卓下载的是字符串用这个
	IEnumerator downLoadBackground(string url)							//   下载 详情背景  网络连接
	{
		WWW www = new WWW(url);
    	yield return www;
    
		if (www.error != null) 
		{
			Debug.LogError(www.error);
		}
    
		if (www.isDone && www.error == null) {
			// The first response is itself the image address, so a second request fetches the
			// texture.
			StartCoroutine(LoadMainTextureObject(www.text));			//  渲染背景
		}
	}

	IEnumerator LoadMainTextureObject(string path)						//   下载背景贴图渲染
	{
		WWW bundle = new WWW(path);
        yield return bundle;
        // A failed request leaves the background and the cached texture as they were.
        Texture2D curPic = bundle.texture;
        if(bundle.isDone && bundle.error == null)
        {
			// Caching the texture lets a later Start skip both downloads.
			SendScript.bgTexture = curPic;
			 AddCutOutShader(clothBg,curPic);
		}
	}


	public void AddCutOutShader( GameObject obj ,Texture texture){				//  修改shader
        Shader curshader = Shader.Find("Unlit/Transparent Cutout"); 
		 // GetComponentsInChildren also returns renderers on obj itself, by default only active
		 // ones.
		 SkinnedMeshRenderer[] renderer = obj.GetComponentsInChildren<SkinnedMeshRenderer>();                      //  替换贴图
         for (int i = 0; i < renderer.Length; i++)
         {
             for (int j = 0; j < renderer[i].materials.Length; j++)
             {
				 // With a null texture the shader is still replaced, so each material keeps its
				 // own texture under the cutout shader.
				 if(texture!=null)
                     renderer[i].materials[j].mainTexture = texture;
                 renderer[i].materials[j].shader = curshader;
             }
         }
         // Plain MeshRenderers get the same treatment, so skinned and static meshes under obj end
         // up alike.
         MeshRenderer[] meshRenderer = obj.GetComponentsInChildren<MeshRenderer>();                                //  替换贴图
         for (int i = 0; i < meshRenderer.Length; i++)
         {
             for (int j = 0; j < meshRenderer[i].materials.Length; j++)
             {
				 if(texture!=null)
                     meshRenderer[i].materials[j].mainTexture = texture;
                 meshRenderer[i].materials[j].shader = curshader;
             }
         }
	}
}

namespace AnimationOrTween
{
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay,
	}

	/// <summary>
	/// Uses the same -1/0/1 numbering as Direction, so DisableAfterReverse shares -1 with Reverse
	/// and DisableAfterForward shares 1 with Forward.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
