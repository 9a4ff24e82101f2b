/*
 * Drives the clothing interface through static state. Body-part slider groups and info labels are
 * collected into dictionaries at startup. Body measurements arriving as JSON through PlayerPrefs
 * are then parsed into bodyInfoDic, written to labels with size suggestions, and pushed onto the
 * sliders. Button presses from UITypeButton reach UIFunc, which dispatches by object name to
 * browsing, level loading, body editing, clothing removal or going back. Edited slider values
 * leave as JSON through SendScript.SubmitBodyInfo. InitDic empties bodyPosDic, so Awake must run
 * before any UISetBodySlider registers, and AnalysisBodyInfo must run before ShowUserInfo or
 * SetBodyValue.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;
using System.Text;
using System.Globalization;

/// <summary>
/// 所有的UI的类和UI控制的方法，和HTML交互的方法
/// </summary>
public class UIManager : MonoBehaviour
{
    //默认选中的UI
    private GameObject gameUI = null;
    private static GameObject lastUIObj = null;
    /// <summary>
    /// Maps a UI name to its root GameObject. InitUI adds "bodychangeUI" and "ClothSizeInfo", and
    /// Tixing and UIGOTO look entries up by those keys. Hashtable.Add throws on a repeated key,
    /// which is why InitDic clears it first.
    /// </summary>
    public static Hashtable uiStateHash = new Hashtable();
    public static int receivePicCount = 0;
    public static bool isLoadedClothModel = false;
    //选择衣服类型按钮面板
    public static GameObject loadClothsUI = null;
    //加载类型按住下时的状态
    public static string clothTypeBtn = null;
    //加载类型上次状态
    public static string lastClothType = null;
    private static Dictionary<string, bool> btnPressDic = new Dictionary<string, bool>();
    /// <summary>
    /// Body-part slider groups keyed by the group object's own name, filled by
    /// UISetBodySlider.Awake through AddBodyPosDic. SetBodyValue relies on the key and the
    /// Transform name being equal.
    /// </summary>
    public static Dictionary<string, Transform> bodyPosDic = new Dictionary<string, Transform>();
    /// <summary>
    /// Info labels keyed by section plus child name; for example, section body and child shengao
    /// give bodyshengao. GetUserInfo fills it, and the SetUserInfo overloads and SetUserCloth read
    /// it.
    /// </summary>
    public static Dictionary<string, UILabel> bodyUserInfoDic = new Dictionary<string, UILabel>();

    //设置数据界面
    private static GameObject canshu_body = null;
    private static GameObject ClothSizeInfo = null;
    /// <summary>
    /// Parsed measurements keyed by the short names chosen in AnalysisBodyInfo; it stays null until
    /// that method first runs.
    /// </summary>
    public static Dictionary<string, string> bodyInfoDic;
    /// <summary>
    /// Shared by AnalysisBodyInfo, which stores the parsed input, and SaveBodyParam, which builds
    /// the output; each replaces it, so it holds whatever the last caller left.
    /// </summary>
    private static JsonData jsonData = null;


    /// <summary>
    /// 和前台交互的脚本管理器
    /// </summary>
    public static UIClothLoad uiClothload = null;
    /// <summary>
    /// 屏蔽物体
    /// </summary>
    public static GameObject pingbi ;
    /// <summary>
    /// Short measurement name mapped to JSON field name, rebuilt on each AnalysisBodyInfo call.
    /// </summary>
    private static Dictionary<string, string> myBodyKeyName = new Dictionary<string, string>();
    /// <summary>
    /// Static fields outlive a scene, so Awake resets them; otherwise a reloaded scene would hit
    /// duplicate-key errors when the dictionaries are refilled with Add.
    /// </summary>
    private void Awake()
    {
        UIManager.isLoadedClothModel = false;
        InitDic();
        uiClothload = this.gameObject.AddComponent<UIClothLoad>();
    }
    void Start()
    {
        InitUI();
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// GameObject.Find sees only active objects, so UI_Panel and Window_body must be active at
    /// Start. The body-edit entry registered here is canshu_body's parent, the object Tixing later
    /// switches on.
    /// </summary>
    private void InitUI()
    {
        ClothSizeInfo = GameObject.Find("UI_Panel").transform.Find("ClothSizeInfo").gameObject;
        canshu_body = GameObject.Find("Window_body").transform.Find("canshu_body").gameObject;
        uiStateHash.Add("bodychangeUI", canshu_body.transform.parent.gameObject);

        // InitTieShi reads ClothSizeInfo, so it must follow the assignment above.
        InitTieShi();
        uiStateHash.Add("ClothSizeInfo", ClothSizeInfo);
    }
    /// <summary>
    /// Clears every static collection that later steps fill with Add, so each load starts from
    /// empty tables instead of throwing on repeated keys.
    /// </summary>
    private void InitDic()
    {
        clothTypeBtn = null;
        lastClothType = null;
        UserClothsInfo.clothSizeDic();
        uiStateHash.Clear();
        btnPressDic.Clear();
        bodyPosDic.Clear();
        bodyUserInfoDic.Clear();
    }
    /// <summary>
    /// Registers the labels of the body, cloth and tieshi sections. These supply the body-, cloth-
    /// and tieshi-prefixed keys that ShowUserInfo, SetUserInfo and SetUserCloth read.
    /// </summary>
    private void InitTieShi()
    {
        Transform tran = ClothSizeInfo.transform.Find("body");
        GetUserInfo(tran, "body");
        tran = ClothSizeInfo.transform.Find("cloth");
        GetUserInfo(tran, "cloth");
        tran = ClothSizeInfo.transform.Find("tieshi");
        GetUserInfo(tran, "tieshi");
    }
    /// <summary>
    /// Ensures Manage carries a ModelManage, then hooks every registered slider to a new
    /// UIBodySlider whose ChangBody runs on each onChange. The first argument is bound by NGUI to
    /// the slider's GameObject and the name param. A second call would add a second component and a
    /// second onChange entry per slider.
    /// </summary>
    public static void AddModelManageScript()
    {
        GameObject ma = GameObject.Find("Manage");
        ModelManage mamScript = ma.GetComponent<ModelManage>();
        if (mamScript == null)
        {
            ma.AddComponent<ModelManage>();
        }
        foreach (KeyValuePair<string, Transform> kvp in bodyPosDic)
        {
            Transform tran = kvp.Value;

            if (tran == null)
            {
                continue;
            }
            // Null entries and groups without a child named Slider are skipped.
            tran = tran.Find("Slider");
            if (null == tran)
            {
                continue;
            }
            UISlider sli = tran.gameObject.GetComponent<UISlider>();
            UIBodySlider bs = tran.gameObject.AddComponent<UIBodySlider>();
            EventDelegate ed = new EventDelegate(bs, "ChangBody");
            ed.parameters[0] = new EventDelegate.Parameter(bs.gameObject, "param");
            sli.onChange.Add(ed);
        }

    }

    /// <summary>
    /// Each child's label is stored under type plus child name. A missing UILabel is logged and
    /// still stored as null, and a repeated child name throws from Dictionary.Add.
    /// </summary>
    private void GetUserInfo(Transform tran, string type)
    {
        Transform tr = null;
        UILabel uil = null;
        for (int i = 0; i < tran.GetChildCount(); i++)
        {
            tr = tran.GetChild(i);
            uil = tr.GetComponent<UILabel>();
            if (null == tr)
            {
                Debug.LogError("未找到");
            }
            if (null == uil)
            {
                Debug.LogError("未找到");
            }
            bodyUserInfoDic.Add(type + tr.name, uil);
        }
    }

    /// <summary>
    /// Returns every slider under Content1 and Content2 to the value it had in its Awake, using the
    /// -1 sentinel of SetBodyParam. canshu_body is set in InitUI, so this needs Start to have run.
    /// </summary>
    public static void InitSliderBodyEvent()
    {
        Transform tran = canshu_body.transform.Find("Content1");
        ResetBodyParam(tran);
        tran = canshu_body.transform.Find("Content2");
        ResetBodyParam(tran);
    }
    private static void ResetBodyParam(Transform curTran)
    {
        int childCount = curTran.GetChildCount();

        Transform tempTran;
        for (int i = 0; i < childCount; i++)
        {
            tempTran = curTran.GetChild(i);
            if (null == tempTran)
            {
                Debug.LogError("slider未找到");
            }
            SetBodyParam(tempTran, -1);
        }
    }

    /// <summary>
    /// Moves a group's slider to _value in real units, or to its initial value for -1, then resets
    /// the UIBodySlider that AddModelManageScript attached, if any. A group without UISetBodySlider
    /// is left untouched, including its UIBodySlider.
    /// </summary>
    public static void SetBodyParam(Transform tran, float _value)
    {
        UISetBodySlider uiset = null;
        UIBodySlider uibody = null;
        Transform slider = tran.Find("Slider");
        if (null == slider)
        {
            Debug.LogError("slider对象为找到!!");
        }
        uiset = slider.GetComponent<UISetBodySlider>();
        if (null == uiset)
        {
            return;
        }
        uiset.InitValue(_value);
        uibody = slider.GetComponent<UIBodySlider>();
        if (null == uibody)
        {
            return;
        }
        uibody.Reset();
    }


    private static void SaveBodyParam()
    {
        // A fresh object is needed because the field may still hold the object parsed by
        // AnalysisBodyInfo, whose fields would otherwise be sent back too.
        jsonData = new JsonData();
        foreach (KeyValuePair<string, Transform> kvp in bodyPosDic)
        {
            SaveBodyParam(kvp.Value);
        }
        string bodyParam = JsonMapper.ToJson(jsonData);
        // The result is one flat JSON object keyed by group name with string values, e.g.
        // {"shengao":"172"}.
        SendScript.SubmitBodyInfo(bodyParam);
    }
    private static void SaveBodyParam(Transform tran)
    {
        UISetBodySlider uiset = null;
        Transform curTran = tran;
        if (null == curTran)
        {
            Debug.LogError("slider未找到");
        }
        Transform slider = curTran.Find("Slider");
        if (null == slider)
        {
            Debug.LogError("slider对象为找到!!");
        }
        uiset = slider.GetComponent<UISetBodySlider>();
        if (null == uiset)
        {
            return;
        }
        // changVlaue is the label text captured by UISetBodySlider.ChangeCurValue. When it is null
        // or empty, the numeric curVlaue is written instead.
        string change = uiset.changVlaue;
        if (change == string.Empty || change == null)
        {
            change = uiset.curVlaue.ToString();
        }
        jsonData[curTran.name] = change;

    }

    /// <summary>
    /// Only the body section is written: the label bodyPos plus key gets the measurement with a cm
    /// suffix, so shengao with 170 shows 170cm. The cloth and tieshi sections do nothing here.
    /// </summary>
    private static void SetUserInfo(string bodyPos, string key)
    {
        switch (bodyPos)
        {
            case "body":
                {
                    UILabel uil = bodyUserInfoDic[bodyPos + key];
                    uil.text = bodyInfoDic[key].ToString() + "cm";
                    break;

                }
            case "cloth":
                {
                    break;
                }
            case "tieshi":
                {
                    break;
                }
            default: break;
        }
    }
    /// <summary>
    /// Derives size suggestions from height and weight. calSize gives a size code for the labels
    /// ending in 2, clothSize maps that code to text for the labels ending in 1, and Leixing of the
    /// top's code fills tieshileixing. A code missing from clothSize throws KeyNotFoundException.
    /// </summary>
    private static void SetUserInfo()
    {
        UILabel curlc = null, lc = null, type;
        double height, weight;
        // InvariantCulture parses a decimal point the same way on devices whose culture uses a
        // comma; non-numeric text throws FormatException.
        height = double.Parse(bodyInfoDic["shengao"], CultureInfo.InvariantCulture);
        weight = double.Parse(bodyInfoDic["tizhong"], CultureInfo.InvariantCulture);
        string sex = bodyInfoDic["u_sex"];
        if (sex == "女")
        {
            curlc = bodyUserInfoDic["tieshiqunku2"];
            curlc.text = UserClothsInfo.calSize(height, weight);
            lc = bodyUserInfoDic["tieshiqunku1"];
            lc.text = UserClothsInfo.clothSize[curlc.text];
            curlc = bodyUserInfoDic["tieshishangyi2"];
            curlc.text = UserClothsInfo.calSize(height, weight);
            lc = bodyUserInfoDic["tieshishangyi1"];
            lc.text = UserClothsInfo.clothSize[curlc.text];
            type = bodyUserInfoDic["tieshileixing"];
            type.text = UserClothsInfo.Leixing(curlc.text);
        }
        else
        {
            curlc = bodyUserInfoDic["tieshiqunku2"];
            curlc.text = UserClothsInfo.calSize(height, weight);
            lc = bodyUserInfoDic["tieshiqunku1"];
            lc.text = UserClothsInfo.clothSize[curlc.text];
            curlc = bodyUserInfoDic["tieshishangyi2"];
            curlc.text = UserClothsInfo.calSize(height, weight);
            lc = bodyUserInfoDic["tieshishangyi1"];
            lc.text = UserClothsInfo.clothSize[curlc.text];
            type = bodyUserInfoDic["tieshileixing"];
            type.text = UserClothsInfo.Leixing(curlc.text);
        }
        SetUserCloth();
    }
    /// <summary>
    /// 显示解析后的身体参数：每个有"body"标签的部位，然后是尺码建议
    /// </summary>
    public static void ShowUserInfo()
    {
        // bodyInfoDic must already be built by AnalysisBodyInfo; keys with no label in the body
        // section are passed over.
        foreach (string key in bodyInfoDic.Keys)
        {
            if (bodyUserInfoDic.ContainsKey("body" + key))
            {
                SetUserInfo("body", key);
            }
        }
        SetUserInfo();
    }
    /// <summary>
    /// 推荐衣服
    /// </summary>
    private static void SetUserCloth()
    {
        // Copies five UserClothsInfo strings into the cloth labels registered by InitTieShi; it
        // runs right after the calSize calls in SetUserInfo.
        UILabel ua = bodyUserInfoDic["clothjiankuan"];
        ua.text = UserClothsInfo.jiankuan;
        ua = bodyUserInfoDic["clothxiuchang"];
        ua.text = UserClothsInfo.xiuchang;
        ua = bodyUserInfoDic["clothxiongwei"];
        ua.text = UserClothsInfo.xiongwei;
        ua = bodyUserInfoDic["clothyaowei"];
        ua.text = UserClothsInfo.yaowei;
        ua = bodyUserInfoDic["clothkuchang"];
        ua.text = UserClothsInfo.kuchang;
    }

    //加载页面
    public static void UIGOTO(string uiNameKey, ref GameObject obj)
    {
        // obj is taken by ref but never reassigned; it is only remembered as lastUIObj. An unknown
        // key makes the Hashtable return null, so SetActive throws NullReferenceException.
        if (null != lastUIObj)
        {
        }
        GameObject uiObj = (GameObject)uiStateHash[uiNameKey];
        uiObj.SetActive(true);
        lastUIObj = obj;
    }

    //功能接口
    public static void UIFunc(GameObject obj)
    {
        // Each name is tested separately, and a name matching none of them does nothing.
        if (obj.name == "liulan")
        {
            BrowesCloths();
        }
        if (obj.name == "titai")
        {
            titai();
        }
        if (obj.name == "tixing")
        {
            Tixing();
        }
        if (obj.name == "tuo")
        {
            Tuo();
        }
        if (obj.name == "backMobile")
        {
            BackMobile();
        }
    }
    /// <summary>
    /// Removes every SkinnedCloth component under the model before asking GetModleTShow to load
    /// the runway scene.
    /// </summary>
    private static void titai()
    {
        GameObject go = HumanUserControlInfo.humanObj;
        SkinnedCloth[] skis = go.GetComponentsInChildren<SkinnedCloth>();
        for (int i = 0; i < skis.Length; i++)
        {
            // Destroy takes effect at the end of the frame, so the components are still present
            // during LoadLevel.
            GameObject.Destroy(skis[i]);
        }
        GetModleTShow.instance.LoadLevel(1);

    }
    /// <summary>
    /// Removes all loaded clothing and zeroes the counter through ClearClothCount.
    /// </summary>
    public static void Tuo()
    {
        ClearClothCount();
    }
    private static void Tixing()
    {

        // Shows the body-edit panel registered as bodychangeUI, leaving it as is when already
        // active, then refills it from the bodyparam PlayerPrefs entry.
        GameObject uiObj = (GameObject)uiStateHash["bodychangeUI"];
        if (null == uiObj)
        {
            Debug.LogError("bodychangeUI不存在");
        }
        if (uiObj.activeSelf)
        {
        }
        else
        {
            uiObj.SetActive(true);
        }
        RecieveRegistryBodyInfo();
    }

    private static void BackMobile()
    {
        SendScript.BackMobile();
    }
    private static void BrowesCloths()
    {
        SendScript.BrowesCloths();
    }


    /// <summary>
    /// 保存输入的参数
    /// </summary>
    public static void SaveBody(bool op)
    {
        // Sends the current slider values out through SaveBodyParam; UITypeButton's save button
        // calls this.
        SaveBodyParam();

    }
    //获取H5输入的身体参数，并在进入编辑界面的时候显示出来
    public static void RecieveRegistryBodyInfo()
    {
        // The stored text is URL-unescaped first. A missing entry yields the default text, which
        // like blank input means nothing to load. The steps then run parse, show labels, move
        // sliders, because the last two read bodyInfoDic.
        string strInfo = WWW.UnEscapeURL(PlayerPrefs.GetString("bodyparam", "default"));
        if (strInfo == null || strInfo.TrimEnd() == string.Empty || strInfo == "default")
        {
            return;
        }
        AnalysisBodyInfo(strInfo);
        ShowUserInfo();
        SetBodyValue();
    }
    /// <summary>
    /// The same three steps as RecieveRegistryBodyInfo, but from bodyEditorparam and without URL
    /// unescaping.
    /// </summary>
    public static void RecieveBodyInfo()
    {
        string strInfo = PlayerPrefs.GetString("bodyEditorparam");
        // GetString returns an empty string, never null, for a missing key: nothing stored yet.
        if (string.IsNullOrEmpty(strInfo))
        {
            return;
        }
        AnalysisBodyInfo(strInfo);
        ShowUserInfo();
        SetBodyValue();
    }
    /// <summary>
    /// Builds a new bodyInfoDic from thirteen JSON fields as text, renaming the nine measurement
    /// fields to short keys; mod_height 170 becomes shengao 170. It also leaves the parsed object
    /// in jsonData.
    /// </summary>
    public static void AnalysisBodyInfo(string strInfo)
    {

        myBodyKeyName = new Dictionary<string, string>();
        // The dictionary was just created, so this check always passes and the same nine renames
        // are listed again on every call.
        if (myBodyKeyName.Count < 1)
        {
            myBodyKeyName.Add("shengao", "mod_height");
            myBodyKeyName.Add("yaowei", "mod_waist");
            myBodyKeyName.Add("xiongwei", "mod_bust");
            myBodyKeyName.Add("tunwei", "mod_hip");
            myBodyKeyName.Add("tizhong", "mod_weight");
            myBodyKeyName.Add("jiankuan", "mod_shoulder");
            myBodyKeyName.Add("bichang", "arm_len");
            myBodyKeyName.Add("datui", "mod_thigh");
            myBodyKeyName.Add("tuichang", "leg_len");
        }

        bodyInfoDic = new Dictionary<string, string>();
        jsonData = JsonMapper.ToObject(strInfo);
        bodyInfoDic.Add("mod_id", jsonData["mod_id"].ToString());
        bodyInfoDic.Add("u_id", jsonData["u_id"].ToString());
        bodyInfoDic.Add("u_sex", jsonData["u_sex"].ToString());
        bodyInfoDic.Add("mod_size", jsonData["mod_size"].ToString());
        bodyInfoDic.Add("shengao", jsonData["mod_height"].ToString());
        bodyInfoDic.Add("yaowei", jsonData["mod_waist"].ToString());
        bodyInfoDic.Add("xiongwei", jsonData["mod_bust"].ToString());
        bodyInfoDic.Add("tunwei", jsonData["mod_hip"].ToString());
        bodyInfoDic.Add("tizhong", jsonData["mod_weight"].ToString());
        bodyInfoDic.Add("jiankuan", jsonData["mod_shoulder"].ToString());
        bodyInfoDic.Add("bichang", jsonData["arm_len"].ToString());
        bodyInfoDic.Add("datui", jsonData["mod_thigh"].ToString());
        bodyInfoDic.Add("tuichang", jsonData["leg_len"].ToString());
    }
    public static void SetBodyValue()
    {
        // Only keys that name a registered group move a slider; identifiers such as u_id have no
        // group and are skipped.
        foreach (KeyValuePair<string, string> kvp in bodyInfoDic)
        {
            if (!bodyPosDic.ContainsKey(kvp.Key))
            {
                continue;
            }
            Transform tran = bodyPosDic[kvp.Key];
            if (null == tran)
            {
                continue;
            }
            // tran.name can index bodyInfoDic because UISetBodySlider registers each group under
            // its own name. A value that is not a number throws FormatException.
            string strValue = bodyInfoDic[tran.name];
            // The page's JSON writes decimals with a point, whatever the device's culture.
            SetBodyParam(tran, float.Parse(strValue, CultureInfo.InvariantCulture));
        }

    }
    /// <summary>
    /// 判断是否点中了按钮
    /// </summary>
    /// <returns>true表示点中按钮；false点中了服装</returns>
    public static bool IsClickButton()
    {
        // True when CameraOrbit reports no active control mode; UITypeButton drops a
        // function-button press in that case.
        if (CameraOrbit.curControl == CameraOrbit.CONTROL.NULL)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 判断加载物体是否完成
    /// </summary>
    /// <param name="op">较好状态</param>
    /// <returns>true:代表还在加载不能操作模型；false可以操作模型</returns>
    public static bool IsLoadAssets(bool op)
    {
       
        // Shows or hides pingbi to match op on every call, then reports true while
        // isLoadedClothModel is still false. pingbi must be assigned before the first call.
        pingbi.SetActive(op);
        if (!isLoadedClothModel)
        {
            return true;
        }
        return false;
    }
    public static bool IsClickScene()
    {
        // True only when the camera is in scene-control mode and the mouse state is ONE.
        if ((CameraOrbit.curControl == CameraOrbit.CONTROL.SCENE)
            && (CameraOrbit.curMouse == CameraOrbit.CONTROLMOUSE.ONE))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 显示类型衣服的数量
    /// </summary>
    /// <param name="count">数量</param>
    public static void ShowClothCount(int count)
    {
        // count is a delta and may be negative, and the total is clamped at zero: 2 plus -3 shows
        // 0. The label is the one UITypeButton takes from the liulan button.
        HumanUserControlInfo.clothCount += count;
        if (HumanUserControlInfo.clothCount < 0)
        {
            HumanUserControlInfo.clothCount = 0;
        }
        HumanUserControlInfo.clothCountLabel.text = HumanUserControlInfo.clothCount.ToString();
    }
    public static void ClearClothCount()
    {
        // Each styled clothing object is destroyed immediately. The dictionary is cleared only
        // after the loop, because clearing during foreach would break the enumeration.
        foreach (KeyValuePair<string, GameObject> kvp in SendScript.clothType.clothObjByStyle)
        {
            GameObject.DestroyImmediate(kvp.Value);
        }
        SendScript.clothType.clothObjByStyle.Clear();
        ZeroUIClothCount();
        SendScript.clothType.ClearDic();
    }
    public static void ResetUIClothCount()
    {
        // Redraws the label from the stored count without changing it.
        HumanUserControlInfo.clothCountLabel.text = HumanUserControlInfo.clothCount.ToString();
    }
    private static void ZeroUIClothCount()
    {
        HumanUserControlInfo.clothCount = 0;
        HumanUserControlInfo.clothCountLabel.text = HumanUserControlInfo.clothCount.ToString();
    }
    public static void AddBodyPosDic(string key, Transform tran)
    {
        // Dictionary.Add throws on a repeated key, so two groups with the same name fail here, as
        // does a second registration without InitDic clearing the table.
        bodyPosDic.Add(key, tran);
    }

}
