/*
 * Prepares body, head and cloth models for display and reshapes the body from slider or stored
 * values. Cloth and head objects get a ClothHip and are parented under the HumanHip object, and
 * each model's shaders are swapped by AddCutOutShader. Reshaping looks up the bones recorded for a
 * body part in HumanUserControlInfo.recordBonePos, takes each bone's base scale from
 * HumanHip.instance.hipScaleValue and multiplies it by a computed factor. The jiankuan and bichang
 * cases share curHumanBodyScale, so each keeps the axis the other last set. Cloth sway is switched
 * on per SkinnedCloth and reset four seconds later through a first-in, first-out queue.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 该类用来为服装和身体添加适应脚本
/// </summary>
public class ModelManage : MonoBehaviour {

	/// <summary>
	/// The cloth that ShowSkinnedCloth and HideSkinnedCloth act on; AddSkinnedCloth sets it to each
	/// cloth in turn, so afterwards it holds the last one found.
	/// </summary>
	private SkinnedCloth skinCloth;
	//等待停止随机加速度的布料，先加的在前
	private Queue<SkinnedCloth> shakingCloths = new Queue<SkinnedCloth>();
	//身体参考点名字和顺序
	static Dictionary<string,int> bt;

	/// <summary>
	/// Set by the first Awake only; later copies still run but cannot be reached through Instance.
	/// </summary>
	private static ModelManage instance = null;
	public static ModelManage Instance{
		get{
			return instance;
		}
	}
	[HideInInspector]
	public Dictionary<string, GameObject> clothedType = new Dictionary<string,GameObject>();

	/// <summary>
	/// Last scale written by the jiankuan or bichang case; jiankuan reads its z and bichang its x,
	/// so setting one part keeps the other's axis. It starts at (1,1,1).
	/// </summary>
	private Vector3 curHumanBodyScale = Vector3.one;
	private void Awake(){
		InitData ();
		if(null == instance)
			instance = this;
	}

	private void InitData(){
		clothedType.Clear();
	}

	/// <summary>
	/// Serves as the click handler of each cloth picture that UIClothLoad builds; the clicked
	/// object is passed on unchanged.
	/// </summary>
	public void LoadClothModel(GameObject btnObj){
		SendScript.clothType.ChuliBtn (btnObj);
	}

	public void ClothModelMap(GameObject obj){
		ClothMatchAndMap (obj);
	}

	/// <summary>
	/// 加载身体模型，匹配
	/// </summary>
	public void LoadHumanModel(string path){
		DownLoadAssets.instance.GetHumanModel (path);
	}
	//加载衣服骨骼--------处理模型内衣位置
	public void ClothMatchAndMap(GameObject clothObj){
		ClothHip clothHip = clothObj.GetComponent<ClothHip> ();
		if (null == clothHip) {
			clothHip = clothObj.AddComponent<ClothHip>();
		}
		
		//设置衣服的localscale和
		clothObj.transform.localScale = HumanUserControlInfo.humanObj.transform.localScale;
		clothObj.transform.parent = HumanHip.instance.gameObject.transform;
		AddCutOutShader (clothObj);
	}
	/// <summary>
	/// Like ClothMatchAndMap, but it parents first and copies no scale.
	/// </summary>
	public void HeadModelMap(GameObject obj)
	{
		obj.transform.parent = HumanHip.instance.gameObject.transform;
		ClothHip clothHip = obj.GetComponent<ClothHip>();
		if(null == clothHip){
			clothHip =  obj.AddComponent<ClothHip>();
		}
		AddCutOutShader (obj);
	}
	//加载身体骨骼
	public void HumanModelMap(GameObject obj)
	{
		HumanHip scr =  obj.GetComponent<HumanHip>();
		if(null == scr){
			scr = obj.AddComponent<HumanHip>();
		}
		AddCutOutShader (obj);
	}
	/// <summary>
	/// Picks a shader by object name. The goods_name.userType object is left alone. The
	/// goods_name.shtfType object gets HairAttach_alphatest plus the given texture. Anything else
	/// gets CutOut, or CutOutUV when it is named cloak001. Reading .material gives each renderer
	/// its own material instance, so shared materials stay as they were. Through the one-argument
	/// overload the texture is null, and the shtfType branch assigns that null as the main texture.
	/// </summary>
	public void AddCutOutShader(GameObject obj,Texture texture){
		Shader shader = null;
		if (goods_name.userType.Equals (obj.name)) {
			return;
		}
		if (goods_name.shtfType.Equals (obj.name)) {
			shader = Shader.Find ("Cartoon/Cloth/HairAttach_alphatest");
			SkinnedMeshRenderer[] skinnedArr = obj.GetComponentsInChildren<SkinnedMeshRenderer> ();
			MeshRenderer[] meshArr = obj.GetComponentsInChildren<MeshRenderer> ();
			for (int i = 0; i < skinnedArr.Length; i++) {
				// Only skinned meshes are checked for the face name; every plain mesh renderer
				// gets the texture.
				if("face".Equals(skinnedArr[i].name)){
					continue;
				}
				skinnedArr [i].material.shader = shader;
				skinnedArr [i].material.mainTexture = texture;
			}
			for (int i = 0; i < meshArr.Length; i++) {
				meshArr [i].material.shader = shader;
				meshArr [i].material.mainTexture = texture;
			}
			return;
		}
		//大衣服的shader
		shader = Shader.Find ("Cartoon/Cloth/CutOut");
			//渐变消失衣服的shader
		if ("cloak001".Equals (obj.name)) {
			shader = Shader.Find ("Cartoon/Cloth/CutOutUV");	
		}

		SkinnedMeshRenderer[] skinned = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
		MeshRenderer[] mesh = obj.GetComponentsInChildren<MeshRenderer>();
		for(int i = 0; i < skinned.Length; i++){
			skinned[i].material.shader = shader;
		}
		for(int i = 0; i <mesh.Length; i++){
			mesh[i].material.shader = shader;
		}
	}
	//设置衣服的shader
	private void AddCutOutShader(GameObject obj){
		AddCutOutShader (obj, null);
	}
	/// <summary>
	/// 调整身形---------------------------
	/// </summary>
	public void ChangeBody(UISetBodySlider uibslider,UISlider uislider){
		if(null == uislider){
			return;
		}
		CheckBodyPos(uibslider, uislider.value);
	}
	//检查身形部位
	private void CheckBodyPos(UISetBodySlider uibslider,float _value){
		// The switch only filters names: each listed case ends in the same
		// ChangeBodyByPositionName, and an unlisted name changes nothing.
		switch (uibslider.transform.parent.name) {
			case "shengao":
				shengao(uibslider,_value);
			break;
			case "yaowei":
				yaowei(uibslider,_value);
			break;
			case "xiongwei":
				xiongwei(uibslider,_value);
			break;
			case "tunwei":
				tunwei(uibslider,_value);
			break;
			case "jiankuan":
				jiankuan(uibslider,_value);
			break;
			case "tuichang":
				tuichang(uibslider,_value);
			break;
			case "bichang":
				bichang(uibslider,_value);
			break;
			case "datui":
				datui(uibslider,_value);
			break;
			case "xiaotui":
				xiaotui(uibslider,_value);
			break;
			case "tixing":
				tixing(uibslider,_value);
			break;
		default:
			break;
		}
	}
	//身高
	private void shengao(UISetBodySlider uibslider,float _value){
		ChangeBodyByPositionName(uibslider, _value);
	}
	//腰围
	private void yaowei(UISetBodySlider uibslider,float _value){
		ChangeBodyByPositionName(uibslider, _value);
	}
	//胸围
	private void xiongwei(UISetBodySlider uibslider,float _value){
		ChangeBodyByPositionName(uibslider, _value);
	}
	private void tunwei(UISetBodySlider uibslider,float _value){
		ChangeBodyByPositionName(uibslider, _value);
	}

	private void jiankuan(UISetBodySlider uibslider,float _value){
		ChangeBodyByPositionName(uibslider, _value);
	}
	//腿长
	private void tuichang(UISetBodySlider uibslider,float _value){
		ChangeBodyByPositionName(uibslider, _value);
	}
	//鞭长
	private void bichang(UISetBodySlider uibslider,float _value){
		ChangeBodyByPositionName(uibslider, _value);
	}
	//大腿
	private void datui(UISetBodySlider uibslider,float _value){
		ChangeBodyByPositionName(uibslider, _value);
	}
	//小腿
	private void xiaotui(UISetBodySlider uibslider,float _value){
		ChangeBodyByPositionName(uibslider, _value);
	}

	private void tixing(UISetBodySlider uibslider,float _value){
		ChangeBodyByPositionName(uibslider, _value);
	}

	/// <summary>
	/// 修改部位身形
	/// </summary>
	/// <param name="uibslider">身体对象</param>
	/// <param name="_value">滑动条值</param>
	private void ChangeBodyByPositionName(UISetBodySlider uibslider,float _value){

		string positionName = uibslider.gameObject.transform.parent.name;
		// A part with no recorded bones is logged and left as it is.
		if (!HumanUserControlInfo.recordBonePos.ContainsKey (positionName)) {
			Debug.LogError(positionName+"不存在");
			return;
		}
		var tempList = HumanUserControlInfo.recordBonePos [positionName];
		// An empty list is logged, and the loop below then runs zero times.
		if (tempList.Count == 0) {
			Debug.LogError ("字典为空或者未找到键值" + uibslider.transform.parent.name);
		}
		for (int i = 0; i < tempList.Count; i++) {
			Transform t = tempList [i];
			// Starts from the bone's base scale, not its current one, so repeated slider moves do
			// not compound; a bone missing from hipScaleValue throws KeyNotFoundException.
			Vector3 endVec3 = HumanHip.instance.hipScaleValue [t];
			t.localScale = ChangeBodyScaleByPos (endVec3,uibslider.transform.parent.name,scaleValue (uibslider, _value));
		}
	}
	//调整身形数值
	private Vector3 ChangeBodyScaleByPos(Vector3 _scale,string bodyPosName,float calScaleValue){
		Vector3 end = _scale;
		if (bodyPosName == "jiankuan") {
			end = new Vector3 (end.x * calScaleValue, end.y, this.curHumanBodyScale.z);
			this.curHumanBodyScale = end;
		}else if (bodyPosName == "bichang") {
			end = new Vector3 (this.curHumanBodyScale.x, end.y, end.z * calScaleValue);
			this.curHumanBodyScale = end;
		}else if (bodyPosName == "tuichang") {
			end = new Vector3 (end.x * calScaleValue, end.y, end.z);
		}
		else{
			end = end * calScaleValue;
		}
		return end;
	}

	/// <summary>
	/// The first mapping of 0..1 onto scaleMin..scaleMax only feeds the label. The returned factor
	/// uses that range shifted by per-part offsets. Parts without offsets (shengao, yaowei,
	/// xiaotui, tixing) keep the plain range.
	/// </summary>
	private float scaleValue(UISetBodySlider uibslider,float sliderValue){
		float minOffset = 0.0f;
		float maxOffset = 0.0f;
		string bodyname = null;
		bodyname = uibslider.transform.parent.name;
		float resultValue = 0;
		resultValue = (uibslider.scaleMax - uibslider.scaleMin) * sliderValue + uibslider.scaleMin;
		SetBodyLabel (uibslider, resultValue);
		if (bodyname == "jiankuan") {
			minOffset = 0.13f;
			maxOffset = -0.35f;
		} else if (bodyname == "bichang") {
			minOffset = 0.05f;
			maxOffset = -0.3f;
		} else if (bodyname == "tuichang"){
			minOffset = 0.05f;
			maxOffset = -0.15f;
		}else if (bodyname == "tunwei") {
			minOffset = -0.1f;
			maxOffset = 0.08f;
		}else if (bodyname == "datui") {
			minOffset = -0.0f;
			maxOffset = 0.8f;
		}else if (bodyname == "xiongwei") {
			minOffset = -0.0f;
			maxOffset = 0.05f;
		}
		// Example for jiankuan with scaleMin 0.8, scaleMax 1.2 and slider 0.5: the range becomes
		// 0.93 down to 0.85, so the result is (0.85 − 0.93) × 0.5 + 0.93 = 0.89.
		resultValue = (uibslider.scaleMax + maxOffset - (uibslider.scaleMin + minOffset)) * sliderValue + uibslider.scaleMin + minOffset;

		return resultValue;
	}

	/// <summary>
	/// The label shows the unshifted scale times uibslider.curVlaue with one decimal, so 1.1 × 160
	/// reads "176.0". Without a label nothing is shown.
	/// </summary>
	public void SetBodyLabel(UISetBodySlider uibslider,float _value){
		var bodyLabel = uibslider.uil;
		if (null == bodyLabel) {
			return;
		}
		float labelValue = _value * uibslider.curVlaue;
		bodyLabel.text = labelValue.ToString ("0.0");
	}

	/// <summary>
	/// 匹配衣服骨骼点
	/// 匹配后的衣服骨骼点未全部在根节点下
	/// 并且未改变衣服的transform值，只改变了父节点关系
	/// </summary>
	/// <param name="clothBones">Cloth bones.</param>
	public void MatchBonePoint(Transform[] clothBones){
		for(int i = 0; i < clothBones.Length; i++){
			Transform t = clothBones[i];
			string objName = t.name;
			if(HumanHip.instance.hipBoneDic.ContainsKey(objName)){
				Transform hipBone = HumanHip.instance.hipBoneDic[objName];

				t.position = hipBone.position;
				t.rotation = hipBone.rotation;
				t.localScale = hipBone.localScale;
				t.parent = hipBone;
			}else{
				continue;
			}
		}
	}
	/// <summary>
	/// 添加布料效果
	/// </summary>
	/// <param name="clothSkin">Cloth skin.</param>
	public void AddSkinnedCloth(GameObject clothSkin){
		if(null == clothSkin)
			return;
		// Each enabled cloth becomes skinCloth in turn, and each is queued for its own reset.
		SkinnedCloth[] scArr = clothSkin.GetComponentsInChildren<SkinnedCloth>();
		for(int i = 0; i <scArr.Length; i++){
			// Disabled cloths are switched on so the fade-in and sway below take effect.
			if(!scArr[i].enabled)
				scArr[i].enabled = true;
			skinCloth = scArr[i];
			ShowSkinnedCloth();
		}
	}
	
	//显示布料效果
	public void ShowSkinnedCloth(){
		if(null == skinCloth){
			return;
		}
		// Fades the simulation in over 0.1 s; the (1,0,1) random acceleration gives horizontal
		// sway until FalseSkinnedCloth zeroes it.
		skinCloth.SetEnabledFading(true, 0.1f);
		skinCloth.randomAcceleration = new Vector3(1.0f ,0.0f, 1.0f);
		HideSkinnedCloth();
	}
	//隐藏布料效果
	public void HideSkinnedCloth(){
		if(null == skinCloth){
			return;
		}
		// Each call queues one cloth and schedules one FalseSkinnedCloth, so dequeues match
		// enqueues in order; three cloths added together all stop after 4 s.
		shakingCloths.Enqueue(skinCloth);
		Invoke("FalseSkinnedCloth", 4.0f);
	}
	private void FalseSkinnedCloth(){
		SkinnedCloth sc = shakingCloths.Dequeue();
		// A cloth taken off within the 4 seconds is already destroyed.
		if(null != sc)
			sc.randomAcceleration = Vector3.zero;
	}
	
	/// <summary>
	/// 设置注册的身形
	/// </summary>
	public void SetRegisterBodyShape(){
		// Applies stored values only to parts that have both recorded bones and an entry in
		// info.bodyInfoDic; other parts are left unchanged.
		string bodyname = null;
		foreach (KeyValuePair<string, List<Transform>> item in HumanUserControlInfo.recordBonePos) {
			bodyname = item.Key;
			if(HumanUserControlInfo.info.bodyInfoDic.ContainsKey(bodyname)){
				SetHumanBodyShape(bodyname,HumanUserControlInfo.info.bodyInfoDic[bodyname]);
			}
		}
	}

	/// <summary>
	/// 根据json改变身体形体(不包括身高)
	/// </summary>
	/// <param name="bodyValue">身形参数</param>
	public void SetHumanBodyShape(string bodyValue){
		// The part comes from GetMobile.GetBodyName, so the value applies to whichever part that
		// returns.
		string bodyName = GetMobile.GetBodyName();
		SetHumanBodyShape (bodyName, bodyValue);
	}

	/// <summary>
	/// Sets the human body shape.根据位置名称
	/// </summary>
	/// <param name="bodyPosName">Body position name.名称</param>
	/// <param name="bodyValue">Body value.默认为0</param>
	public void SetHumanBodyShape(string bodyPosName,string bodyValue){

		// float.Parse throws on non-numeric text; decimals come with a point, whatever the culture.
		float bodyPosValue = float.Parse (bodyValue, CultureInfo.InvariantCulture);
		if (!HumanUserControlInfo.recordBonePos.ContainsKey (bodyPosName)) {
			Debug.LogError(bodyPosName+"不存在");
			return;
		}
		List<Transform> tempList = HumanUserControlInfo.recordBonePos [bodyPosName];
		if (tempList.Count == 0) {
			Debug.LogError ("字典为空或者未找到键值:" + bodyPosName);
		}
		for (int i = 0; i < tempList.Count; i++) {
			Transform t = tempList [i];
			// Like the slider path, this starts from the base scale, so applying the same stored
			// value twice gives the same result.
			Vector3 endVec3 = HumanHip.instance.hipScaleValue [t];
			t.localScale = CalBodyPosScaleValue(endVec3,bodyPosName,BodyscaleValue (bodyPosName, bodyPosValue));
		}
	}
	/// <summary>
	/// Same rules as ChangeBodyScaleByPos; both read and write curHumanBodyScale, so the slider
	/// path and the stored-value path affect each other's jiankuan and bichang axes.
	/// </summary>
	private Vector3 CalBodyPosScaleValue(Vector3 _scale,string bodyPosName,float calScaleValue){
		Vector3 end = _scale;
		if (bodyPosName == "jiankuan") {
			end = new Vector3 (end.x * calScaleValue, end.y, this.curHumanBodyScale.z);
			this.curHumanBodyScale = end;
		}else if (bodyPosName == "bichang") {
			end = new Vector3 (this.curHumanBodyScale.x, end.y, end.z * calScaleValue);
			this.curHumanBodyScale = end;
		}else if (bodyPosName == "tuichang") {
			end = new Vector3 (end.x * calScaleValue, end.y, end.z);
		}
		else{
			end = end * calScaleValue;
		}
		return end;
	}

	/// <summary>
	/// Scaleds the value.
	/// </summary>
	/// <returns>The value.</returns>
	/// <param name="bodyPosName">Body position name.名称</param>
	/// <param name="bodyPosValue">Body position value.值。</param>
	private float BodyscaleValue(string bodyPosName,float bodyPosValue){
		// The factor is the raw value divided by the part's default, and shengao adds 16 to its
		// default first. A default of 50 and a value of 55 give 1.1; a shengao default of 150 and
		// a value of 166 give 166 / 166 = 1.0. A part missing from bodyDefaultPosValue throws, and
		// a zero default gives infinity or NaN.
		HumanBodySize hbs = HumanUserControlInfo.bodyDefaultPosValue [bodyPosName];
		float tempDefault = hbs.defaultValue;
		if (bodyPosName == "shengao") {
			tempDefault += 16;
		}
		tempDefault = bodyPosValue / tempDefault;

		return tempDefault;
	}
	/// <summary>
	/// Sets the human body shape daz.将DAZ传来的数据转换为排便规则的数据
	/// </summary>
	/// <returns>The human body shape daz.</returns>
	/// <param name="bodyName">Body name.</param>
	/// <param name="bodyValue">Body value.</param>
	public float SetHumanBodyShapeDAZ(string bodyName,string bodyValue){
		// Converts a raw value into a 0..100 slider percentage: the factor from BodyscaleValue,
		// placed between minScaleValue and maxScaleValue. A factor of 1.1 with a range of 0.8..1.2
		// gives (1.1 − 0.8) / 0.4 × 100 = 75. Factors outside the range give results below 0 or
		// above 100.
		float bodyPosValue = float.Parse (bodyValue, CultureInfo.InvariantCulture);
		HumanBodySize hbs = HumanUserControlInfo.bodyDefaultPosValue [bodyName];
		float tempValue = BodyscaleValue (bodyName, bodyPosValue);
		tempValue -= hbs.minScaleValue;
		tempValue /= (hbs.maxScaleValue - hbs.minScaleValue);
		tempValue *= 100f;
		return tempValue;
	}

	public void ClearClothCount(){
		string goodsIds = null;
		foreach(KeyValuePair<string,GameObject> obj in SendScript.clothType.clothObjByStyle){	
			// The goods id is read before the object is destroyed below.
			UIPictureInfo info = obj.Value.GetComponent<UIPictureInfo>();
			// Builds "id1,id2," then the trailing comma is cut below; goodsIds stays null when there
			// are no clothes, so nothing is sent.
			goodsIds = goodsIds + info.goods_id + ",";
			GameObject.DestroyImmediate (obj.Value);
		}
		if(goodsIds != null){
			goodsIds = goodsIds.Substring(0,goodsIds.Length - 1);
			Debug.Log(goodsIds);
			SendScript.CurClothState (2,-10,null,goodsIds);//清空商品
		}
		// The dictionary is cleared only after the loop, so it stays unchanged while being
		// enumerated.
		SendScript.clothType.clothObjByStyle.Clear ();
		SendScript.clothType.ClearDic ();
	}
	/// <summary>
	/// 主角内衣 比如短裤和胸衣
	/// </summary>
	/// <param name="underWear">Under wear.</param>
	public void HumanUnderWear(string underWear){
		// Does nothing until the human object exists.
		if(HumanUserControlInfo.humanObj != null){
			ShowSomeOneCloth(underWear);
		}
	}
	/// <summary>
	/// Shows the some one cloth.显示自己的衣服（主要为了内衣）
	/// </summary>
	/// <param name="name">Name.</param>
	private void ShowSomeOneCloth(string name){
		ShowSomeOneCloth (name, true);
	}
	/// <summary>
	/// Shows the some one cloth.控制内衣显示
	/// </summary>
	/// <param name="name">Name.对应的内衣名称</param>
	/// <param name="op">If set to <c>true</c> op.判断是否显示或关闭</param>
	public void ShowSomeOneCloth(string name,bool op){
		// Transform.Find matches a direct child name or a slash-separated path, so the underwear
		// object must sit at that path under the human root.
		Transform tran = HumanUserControlInfo.humanObj.transform.Find(name);
		
		if(null == tran){
			Debug.LogError(name+"为空！");
			return;
		}
		tran.gameObject.SetActive(op);
	}
	/// <summary>
	/// Checks the under wear cloth.切换主角内衣
	/// </summary>
	/// <param name="clothTag">Cloth tag.取tyue_oss 含字母A的 为胸衣 含B为内裤</param>
	/// <param name="op">If set to <c>true</c> op.</param>
	public void CheckUnderWearCloth(string clothTag,bool op){
		// Both checks run on their own: a tag containing both a0 and b0 toggles both objects, and
		// a tag with neither toggles none.
		if (clothTag.Contains ("a0")) {
			ShowSomeOneCloth ("neiyi", op);
		}
		if (clothTag.Contains ("b0")) {
			ShowSomeOneCloth ("neiku", op);
		}
	}
}
