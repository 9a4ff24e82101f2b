/*
 * Runs a light sweep across a UI element. After Init, a random wait of 2–4 s shows the background,
 * and 1 s later a linear x tween runs from startVect to endVect. Each finished sweep replays
 * through InitStart until ShowTime sweeps have run, then the background is hidden. Init also
 * copies the four user labels into the displayed ones. StopState cancels pending invokes and the
 * tween, so calling Init again restarts from the first sweep.
 */
using UnityEngine;

public class UIFlash : MonoBehaviour {

	/// <summary>
	/// ui光
	/// </summary>
	public GameObject uiFlashBG;
	//开始位置坐标
	public Vector3 startVect;
	//结束位置坐标
	public Vector3 endVect;

	public UILabel label_shangyi;
	public UILabel label_shangyima;
	public UILabel label_qunku;
	public UILabel label_qunkuma;

	public UILabel user_label_shangyi;
	public UILabel user_label_shangyima;
	public UILabel user_label_qunku;
	public UILabel user_label_qunkuma;

	//定义一次闪光的移动时间
	public int ShowTime = 2;
	public float needTime = 10;
	int curTime = 1;
	// Use this for initialization
	void Start () {
		if(null == uiFlashBG){
			// Without an assigned background, the parent's first child is used.
			uiFlashBG = this.transform.parent.GetChild(0).gameObject;
		}
		uiFlashBG.SetActive (false);
		this.transform.localPosition = startVect;
		// Clamps the settings so that at least one sweep runs and each lasts at least 1 s.
		if(ShowTime < 1)
			ShowTime = 1;
		if(needTime < 1)
			needTime = 1.0f;
	}
	//状态改变后开始
	public void Init () {
		this.StopState ();
		//可以添加随机事件
		this.Invoke ("PlayFlash", Random.Range(2.0f,4.0f));
		SetUILabel ();
	}
	//停止状态
	void StopState(){
		// Cancels this flash's pending timers, tween and sweep count so a re-Init restarts cleanly.
		this.CancelInvoke ("PlayFlash");
		this.CancelInvoke ("StartMove");
		iTween.Stop (gameObject);
		curTime = 1;
		this.uiFlashBG.SetActive (false);
		this.transform.localPosition = startVect;
	}

	void SetUILabel(){
		label_shangyi.text = user_label_shangyi.text;
		label_shangyima.text = user_label_shangyima.text;
		label_qunku.text = user_label_qunku.text;
		label_qunkuma.text =user_label_qunkuma.text;
	}

	void InitStart () {
		//设置初始位置
		this.transform.localPosition = startVect;
		//可以添加随机事件
		this.Invoke ("PlayFlash",1);
		SetUILabel ();
	}
	//Itween值变化
	void ItweenValueTo(float needTime){
		// Sweeps x from startVect.x to endVect.x; y and z stay at startVect's.
		iTween.ValueTo(gameObject,iTween.Hash("from",startVect.x,"to",endVect.x,"time",needTime
		                                      ,"easetype",iTween.EaseType.linear,
		                                      "onupdate","OnupdateMove",
		                                      "oncomplete","OncompleteMove"));
	}
	//变化过程中
	void OnupdateMove(float _value){
		this.transform.localPosition = new Vector3(_value,startVect.y,startVect.z);
	}
	//变化完成
	void OncompleteMove(){
		// With ShowTime 2, the first completion sets curTime to 2 and the next sweep starts 2 s
		// later (1 s to PlayFlash, 1 s to StartMove); the second completion hides the background.
		if(curTime < ShowTime){
			curTime ++;
			InitStart();
		}else{
			curTime = 1;
			uiFlashBG.SetActive(false);
		}
	}
	void PlayFlash(){
		uiFlashBG.SetActive (true);
		this.Invoke ("StartMove",1);
	}
	void StartMove(){
		ItweenValueTo (needTime);
	}
}
