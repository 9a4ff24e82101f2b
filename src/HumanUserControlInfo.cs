/*
 * Static state shared across scenes: the loaded figure and its name, the worn count, the current
 * thumbnail records, the bones for each part and each part's slider settings. The static
 * constructor fills the slider table before the class is first used; Host's Row reads it to set
 * each slider's range.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用户的人物模型和它的信息
/// </summary>
public static class HumanUserControlInfo {

	//加载的人物模型
	public static GameObject humanObj;
	//人物模型的名字
	public static string humanName;
	public static bool isRequit;
	//穿戴服装的数量
	public static int clothCount;
	public static UILabel clothCountLabel;
	//当前列表的缩略图信息
	public static List<ClothModelMapPicInfo> clothInfo = new List<ClothModelMapPicInfo>();
	//身体部位名称 -> 该部位缩放的骨骼
	public static Dictionary<string, List<Transform>> recordBonePos = new Dictionary<string, List<Transform>>();
	//身体部位名称 -> 默认尺寸(cm)和缩放范围
	public static Dictionary<string, HumanBodySize> bodyDefaultPosValue = new Dictionary<string, HumanBodySize>();
	public static HumanInfo info = new HumanInfo();
	public static HumanAnimation _anim = new HumanAnimation();

	static HumanUserControlInfo(){
		// One entry for each slider row. The scale bounds fit ModelManage's offsets for the part, so that a
		// slider at its default value gives the figure its own scale.
		bodyDefaultPosValue.Add("shengao", new HumanBodySize(){defaultValue = 160, minScaleValue = 0.8f, maxScaleValue = 1.2f});
		bodyDefaultPosValue.Add("yaowei", new HumanBodySize(){defaultValue = 68, minScaleValue = 0.8f, maxScaleValue = 1.2f});
		bodyDefaultPosValue.Add("xiongwei", new HumanBodySize(){defaultValue = 86, minScaleValue = 1.0f, maxScaleValue = 1.2f});
		bodyDefaultPosValue.Add("tunwei", new HumanBodySize(){defaultValue = 90, minScaleValue = 0.8f, maxScaleValue = 1.16f});
		bodyDefaultPosValue.Add("jiankuan", new HumanBodySize(){defaultValue = 38, minScaleValue = 0.8f, maxScaleValue = 1.54f});
		bodyDefaultPosValue.Add("tuichang", new HumanBodySize(){defaultValue = 95, minScaleValue = 0.9f, maxScaleValue = 1.3f});
		bodyDefaultPosValue.Add("bichang", new HumanBodySize(){defaultValue = 55, minScaleValue = 0.9f, maxScaleValue = 1.6f});
		bodyDefaultPosValue.Add("datui", new HumanBodySize(){defaultValue = 50, minScaleValue = 1.0f, maxScaleValue = 1.2f});
		bodyDefaultPosValue.Add("xiaotui", new HumanBodySize(){defaultValue = 34, minScaleValue = 0.8f, maxScaleValue = 1.2f});
		bodyDefaultPosValue.Add("tixing", new HumanBodySize(){defaultValue = 60, minScaleValue = 0.8f, maxScaleValue = 1.2f});
	}

	/// <summary>
	/// 重置人物：T台表演后保留的人物回到原点，并重新显示服装数量
	/// </summary>
	public static void ResetHuman(){
		// humanObj must already be loaded.
		humanObj.transform.position = Vector3.zero;
		humanObj.transform.rotation = Quaternion.identity;
		UIManager.ResetUIClothCount();
	}
}
