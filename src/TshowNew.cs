using UnityEngine;

public class TshowNew : MonoBehaviour {
	//路线坐标点
	public Transform[] paths;

	//动画组件
	Animation anima;
	//播放动画剧情
	AsyncOperation async;
	//做舞台表演的时间
	float needTimeMove = 10.0f;
	// Use this for initialization
	void Start () {

		//充值序列
		this.transform.position = Vector3.zero;

		//重置身体
		transform.rotation = Quaternion.identity;
		anima = this.GetComponent<Animation> ();
		//播放动画----首次弹框
		SetPlayAnimation ();
		//开始移动

		this.ItweenPaths (needTimeMove);
		HumanUserControlInfo.isRequit = false;

		//性别切换后重来获取骨骼
		var hiphead = this.GetComponent<HumanHip> ();
		// Bones are re-read because a gender switch replaces the skeleton.
		hiphead.ReSetBody ();

		SendScript.TShowGameStart ();
	}
	//线路移动
	void ItweenPaths(float needtime){
		iTween.MoveTo(gameObject,iTween.Hash("path",paths,"time",needtime,
		                                     "easetype",iTween.EaseType.linear,
		                                     "oncomplete","Oncomplete","movetopath",false,
		                                     "orienttopath",true));
	}
	//走完后
	void Oncomplete(){

		// Removed before leaving so the path callback cannot fire again on the kept-alive
		// humanObj.
		DestroyImmediate(this.GetComponent<TshowNew>());
		GetModleTShow.instance.LoadLevel (0);
	}

	void OnDrawGizmos(){
		iTween.DrawLine(paths,Color.yellow);
		iTween.DrawPath(paths,Color.red);
	}
	/// <summary>
	/// 播放舞台动画
	/// </summary>
	void SetPlayAnimation(){
		HumanUserControlInfo._anim.PlayAnima(anima,2);
	}
}
