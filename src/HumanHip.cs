/*
 * On Awake, records every transform under the figure by name, each with its starting local scale,
 * and rebuilds HumanUserControlInfo.recordBonePos, the bones scaled for each body part. Each
 * part's list keeps only the bones the figure has, in table order, so a part with none gets an
 * empty list instead of no entry. ReSetBody rebuilds both maps from scratch and can be called
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 挂在人物上，记录人物的骨骼和它们的初始缩放
/// </summary>
public class HumanHip : MonoBehaviour {

	public static HumanHip instance;
	/// <summary>
	/// Every transform under the figure by name. The first one found wins, so a body bone beats a
	/// worn garment's bone of the same name.
	/// </summary>
	public Dictionary<string, Transform> hipBoneDic;
	//骨骼读取时的缩放值
	public Dictionary<Transform, Vector3> hipScaleValue;

	//身体部位名称 -> 该部位缩放的骨骼名称
	static Dictionary<string, string[]> bodyBonesName = new Dictionary<string, string[]>(){
		{"shengao", new string[]{"Bone039"}},
		{"yaowei", new string[]{"Bone019"}},
		{"xiongwei", new string[]{"Bone013", "Bone015"}},
		{"tunwei", new string[]{"Bip02 R hip", "Bip02 L hip"}},
		{"jiankuan", new string[]{"Bip001 L Clavicle", "Bip001 R Clavicle"}},
		{"bichang", new string[]{"Bip001 L UpperArm", "Bip001 R UpperArm", "Bip002 R Forearm"}},
		{"datui", new string[]{"Bip02 R Thigh", "Bip02 L Thigh"}},
		{"tuichang", new string[]{"Bip02 R Thigh", "Bip02 L Thigh", "Bip02 R Calf", "Bip02 L Calf"}},
		{"xiaotui", new string[]{"Bip02 R Calf", "Bip02 L Calf"}},
		{"tixing", new string[]{"Bone041"}}
	};

	void Awake(){
		instance = this;
		ReSetBody();
	}

	/// <summary>
	/// 重新获取骨骼和缩放值，并重建每个部位的骨骼列表（人物没有的骨骼不放入）
	/// </summary>
	public void ReSetBody(){
		hipBoneDic = new Dictionary<string, Transform>();
		hipScaleValue = new Dictionary<Transform, Vector3>();
		Transform[] tranArr = GetComponentsInChildren<Transform>();
		for(int i = 0; i < tranArr.Length; i++){
			Transform t = tranArr[i];
			// Keyed by Transform, which is unique, so a duplicate bone name still gets its own
			// scale entry.
			hipScaleValue.Add(t, t.localScale);
			if(!hipBoneDic.ContainsKey(t.name)){
				hipBoneDic.Add(t.name, t);
			}
		}

		// Cleared before refilling, so a second ReSetBody does not add a key twice; tuichang
		// shares the thigh and calf bones with datui and xiaotui.
		HumanUserControlInfo.recordBonePos.Clear();
		foreach(KeyValuePair<string, string[]> kvp in bodyBonesName){
			List<Transform> tempList = new List<Transform>();
			for(int i = 0; i < kvp.Value.Length; i++){
				if(hipBoneDic.ContainsKey(kvp.Value[i])){
					tempList.Add(hipBoneDic[kvp.Value[i]]);
				}
			}
			HumanUserControlInfo.recordBonePos.Add(kvp.Key, tempList);
		}
	}
}
