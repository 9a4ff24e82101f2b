/*
 * Holds the figure's download address and body measurements, and keeps a single item sent by the
 * app until a figure exists to wear it. The setter wears it at once when the figure is loaded;
 * otherwise DownLoadAssets calls WearSingleGoods after loading. The JSON is cleared before
 * wearing, so each item sent is worn once.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 人物的信息：模型地址、身体参数和APP传来的单件服装
/// </summary>
public class HumanInfo {

	//人物模型的下载地址
	public string womanPathDefault;
	//身体参数，键为部位的简称
	public Dictionary<string, string> bodyInfoDic = new Dictionary<string, string>();

	private string singleGoods;
	/// <summary>
	/// APP传来的单件服装json。人物已加载时立即穿上，否则人物加载完后由WearSingleGoods穿上
	/// </summary>
	public string singleGoodsJson{
		get{
			return singleGoods;
		}
		set{
			singleGoods = value;
			if(HumanUserControlInfo.humanObj != null){
				WearSingleGoods();
			}
		}
	}

	/// <summary>
	/// 穿上保存的单件服装，穿上后不再保存
	/// </summary>
	public void WearSingleGoods(){
		if(null == singleGoods){
			return;
		}
		ClothModelMapPicInfo record = JsonMapper.ToObject<ClothModelMapPicInfo>(singleGoods);
		singleGoods = null;
		SendScript.clothType.ChuliCloth(record);
	}

	/// <summary>
	/// APP传来的身体参数：显示在尺码面板上，并改变人物身形
	/// </summary>
	public void SetmobileRegisterInfo(string json){
		UIManager.AnalysisBodyInfo(json);
		UIManager.ShowUserInfo();
		// Takes UIManager's dictionary object itself, the one AnalysisBodyInfo just filled.
		bodyInfoDic = UIManager.bodyInfoDic;
		ModelManage.Instance.SetRegisterBodyShape();
	}
}
