/*
 * Receives the app's messages on "3DRoom": one loads the runway scene, the other stores a
 * body-part name in a static field, which outlasts scene loads.
 */
using UnityEngine;

/// <summary>
/// 挂在"3DRoom"上，接收APP的消息
/// </summary>
public class GetMobile : MonoBehaviour {

	//APP最后传来的身体部位名称
	private static string bodyName;

	//开始T台表演
	public void TShowEvent(){
		GetModleTShow.instance.LoadLevel(1);
	}

	//保存要改变的身体部位名称，ModelManage.SetHumanBodyShape(value)改变该部位
	public void SetBodyName(string name){
		bodyName = name;
	}

	public static string GetBodyName(){
		return bodyName;
	}
}
