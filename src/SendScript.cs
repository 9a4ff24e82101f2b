/*
 * Calls out to the page or app with Application.ExternalCall, one named function for each event,
 * with the arguments shown. It also holds the single ClothType and the background texture as
 * statics, so both outlast scene loads.
 */
using UnityEngine;

/// <summary>
/// 和APP、网页交互的接口
/// </summary>
public static class SendScript {

	//用户穿戴的服装
	public static ClothType clothType = new ClothType();
	//背景图片，切换场景时保留
	public static Texture2D bgTexture;

	//T台表演开始
	public static void TShowGameStart(){
		Application.ExternalCall("TShowGameStart");
	}

	//T台表演结束
	public static void TShowGameOver(){
		Application.ExternalCall("TShowGameOver");
	}

	//请求下一页缩略图
	public static void SendRequestPic(string str){
		Application.ExternalCall("SendRequestPic", str);
	}

	//服装状态：1穿上，0脱下，2清空
	public static void CurClothState(int state, int count, string type, string goods_id){
		// ClothType passes 1 or 0 here with the count read after the change, the item's type and
		// its goods id.
		Application.ExternalCall("CurClothState", state, count, type, goods_id);
	}

	//提交身体参数
	public static void SubmitBodyInfo(string bodyParam){
		Application.ExternalCall("SubmitBodyInfo", bodyParam);
	}

	//返回APP
	public static void BackMobile(){
		Application.ExternalCall("BackMobile");
	}

	//浏览服装
	public static void BrowesCloths(){
		Application.ExternalCall("BrowesCloths");
	}

	//人物加载完成
	public static void LoadHumanOver(){
		Application.ExternalCall("LoadHumanOver");
	}
}
