/*
 * Tracks what the figure wears in two maps: type to worn object and goods id to type, so each type
 * has at most one worn item. A thumbnail click or an app record goes through ChuliCloth: an id
 * already worn is taken off, any other is downloaded by DownLoadAssets, which calls AddCloth when
 * the model is ready. AddCloth first takes off a worn item of the same type. AddCloth and TakeOff
 * each change the shown count by one, report the change through SendScript and toggle the matching
 * underwear.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用户穿戴的服装：穿上、替换和脱下
/// </summary>
public class ClothType {

	//服装类型 -> 穿戴的服装
	public Dictionary<string, GameObject> clothObjByStyle = new Dictionary<string, GameObject>();
	//穿戴的商品id -> 服装类型
	private Dictionary<string, string> clothIdByGoods = new Dictionary<string, string>();

	//清空穿戴记录，服装数量归零
	public void ClearDic(){
		clothIdByGoods.Clear();
		// ShowClothCount gets a change in the count elsewhere (+1 on wear, -1 on take-off);
		// passing minus the current count brings it to zero.
		UIManager.ShowClothCount(-HumanUserControlInfo.clothCount);
	}

	/// <summary>
	/// 点击缩略图，它的UIPictureInfo说明是哪件服装
	/// </summary>
	public void ChuliBtn(GameObject btnObj){
		UIPictureInfo uipInfo = btnObj.GetComponent<UIPictureInfo>();
		ClothModelMapPicInfo record = new ClothModelMapPicInfo();
		record.goods_id = uipInfo.goods_id;
		record.type = uipInfo.type;
		record.mod_id = uipInfo.mod_id;
		record.ui_url = uipInfo.ui_url;
		record.mod_url = uipInfo.mod_url;
		ChuliCloth(record);
	}

	/// <summary>
	/// 已穿戴的服装脱下，否则下载后穿上
	/// </summary>
	public void ChuliCloth(ClothModelMapPicInfo record){
		// A second click on a worn item's thumbnail takes it off instead of downloading it again;
		// TakeOff works by type, so the id is mapped to its type first.
		if(clothIdByGoods.ContainsKey(record.goods_id)){
			TakeOff(clothIdByGoods[record.goods_id]);
		}else{
			DownLoadAssets.instance.GetClothModel(record);
		}
	}

	/// <summary>
	/// 穿上下载的服装，替换同类型已穿戴的服装
	/// </summary>
	public void AddCloth(GameObject obj, ClothModelMapPicInfo info){
		// The name picks the shader in ModelManage.AddCutOutShader: the hair shader for "shtf",
		// CutOutUV for "cloak001".
		obj.name = info.mod_id;
		if(info.type == goods_name.shtfType){
			obj.name = goods_name.shtfType;
		}
		// ModelManage.ClearClothCount reads the goods_id from this copy.
		UIPictureInfo uipInfo = obj.AddComponent<UIPictureInfo>();
		uipInfo.goods_id = info.goods_id;
		uipInfo.type = info.type;
		uipInfo.mod_id = info.mod_id;
		uipInfo.ui_url = info.ui_url;
		uipInfo.mod_url = info.mod_url;

		// Taken off first so the Add calls below find no existing key: a second top replaces the
		// first, and the count goes down one and then back up one.
		if(clothObjByStyle.ContainsKey(info.type)){
			TakeOff(info.type);
		}
		if(info.type == goods_name.shtfType){
			ModelManage.Instance.HeadModelMap(obj);
		}else{
			ModelManage.Instance.ClothModelMap(obj);
		}
		clothObjByStyle.Add(info.type, obj);
		clothIdByGoods.Add(info.goods_id, info.type);
		UIManager.ShowClothCount(1);
		// Sent after ShowClothCount, so the count passed is read after this item has been counted.
		SendScript.CurClothState(1, HumanUserControlInfo.clothCount, info.type, info.goods_id);
		//穿上时隐藏对应的内衣
		ModelManage.Instance.CheckUnderWearCloth(info.mod_id, false);
	}

	/// <summary>
	/// 脱下该类型的服装
	/// </summary>
	public void TakeOff(string type){
		// The type must be worn, or the indexer throws; the goods id and mod id come from the
		// UIPictureInfo that AddCloth attached.
		GameObject obj = clothObjByStyle[type];
		UIPictureInfo uipInfo = obj.GetComponent<UIPictureInfo>();
		GameObject.Destroy(obj);
		clothObjByStyle.Remove(type);
		clothIdByGoods.Remove(uipInfo.goods_id);
		UIManager.ShowClothCount(-1);
		SendScript.CurClothState(0, HumanUserControlInfo.clothCount, type, uipInfo.goods_id);
		//脱下时显示对应的内衣
		ModelManage.Instance.CheckUnderWearCloth(uipInfo.mod_id, true);
	}
}
