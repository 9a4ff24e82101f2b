/*
 * On start, matches the bones under this garment or head to the figure's, then adds its cloth
 * effect through ModelManage.
 */
using UnityEngine;

/// <summary>
/// 挂在穿戴的服装或头部上：骨骼匹配到身体，并显示布料效果
/// </summary>
public class ClothHip : MonoBehaviour {

	void Start () {
		ModelManage.Instance.MatchBonePoint(GetComponentsInChildren<Transform>());
		ModelManage.Instance.AddSkinnedCloth(gameObject);
	}
}
