/*
 * Finds a fixed list of named bones under a hip transform by recursive depth-first search and
 * pairs them with their names. GetBoneTranArr returns an array index-aligned with bonesName, which
 * GetBoneDic depends on.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchBones : MonoBehaviour {
	
	public Dictionary<string,Transform> bodyBones = new Dictionary<string,Transform>();
	
	Transform mybone;
	private static SearchBones search = null;
	public static SearchBones Search{
		get{
			return search;
		}
	}
	
	public void Awake(){
		if(search == null){
			search = this;
		}
	}
	
	string[] bonesName = new string[]{"Bone039", "Bone013", "Bone015", "Bip001 L Clavicle", "Bip001 R Clavicle", "Bip001 L UpperArm", "Bip001 R UpperArm", "Bone019", "Bip002 R Forearm", "Bone041",
		"Bip02 R hip", "Bip02 L hip", "Bip02 R Thigh", "Bip02 R Calf", "Bip02 L Thigh", "Bip02 L Calf"};
	
	Transform GetBone(Transform parentBone, string boneName){
		mybone = null;
		GetTrueBone(parentBone, boneName);
		return mybone;
	}
	/// <summary>
	/// The search continues past a match into the remaining siblings, so a later duplicate name in
	/// depth-first order overwrites mybone. A missing name leaves it null.
	/// </summary>
	void GetTrueBone(Transform tran, string bn){
		if(tran.name == bn){
			mybone = tran;
			return;
		}
		foreach (Transform b in tran) {
			GetTrueBone(b, bn);
		}
	}
	/// <summary>
	/// Gets the bone tran arr.
	/// </summary>
	/// <returns>The bone tran arr.</returns>
	public Transform[] GetBoneTranArr(Transform hipBone){
		Transform[] tf = new Transform[bonesName.Length];
		for (int i = 0; i < bonesName.Length; i++) {
			tf[i] = GetBone(hipBone,bonesName[i]);
		}
		
		return tf;
	}
	/// <summary>
	/// 获得骨骼Dic
	/// </summary>
	/// <returns>The bone dic.</returns>
	/// <param name="ba">Ba.</param>
	public Dictionary<string,Transform> GetBoneDic(Transform[] ba){
		Dictionary<string,Transform> bt = new Dictionary<string,Transform> ();
		for (int i = 0; i < bonesName.Length; i++) {
			// Dictionary.Add throws on a duplicate key, and an array shorter than bonesName throws
			// IndexOutOfRangeException.
			bt.Add(bonesName[i],ba[i]);
		}
		return bt;
	}
	
	Transform GetBoneTran(string boneName){
		GameObject go = GameObject.Find(boneName);
		if(go == null){
			Debug.LogError(boneName + "未找到!!");
		}
		return go.transform;
	}
	
}
