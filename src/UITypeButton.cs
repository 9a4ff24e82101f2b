/*
 * Wires scene buttons to handlers in Awake. Every FunctionPanel child forwards to
 * UIManager.UIFunc, canshu_body's save button saves body values, and Cloth_back gets an empty
 * handler. onClick is assigned rather than added to, so it replaces any earlier handler on those
 * objects.
 */
using UnityEngine;
public class UITypeButton : MonoBehaviour
{
    public void Awake()
    {
        GameObject ob = GameObject.Find("FunctionPanel");
        if (null == ob)
        {
            Debug.LogError("FunctionPanel物体未找到");
        }
        AddEventFunc(ob.transform);

        // Transform.Find on this path reaches save even if canshu_body is inactive, as long as
        // Window_body itself is active.
        GameObject sa = GameObject.Find("Window_body").transform.Find("canshu_body/save").gameObject;
        if (null == sa)
        {
            Debug.LogError("canshu_body/save未找到");
        }
        UIEventListener.Get(sa).onClick = AddBodyBtn;

        GameObject backGO = GameObject.Find("Cloth_back");
        if (null == backGO)
        {
            Debug.LogError("Cloth_back未找到");
        }
        UIEventListener.Get(backGO).onClick = ClothBack;
    }

    private void AddEventFunc(Transform tran)
    {
        int count = tran.GetChildCount();
        for (int i = 0; i < count; i++)
        {
            Transform tr = tran.GetChild(i);
            if (null == tr)
            {
                Debug.LogError("按钮未找到");
                break;
            }
            if (tr.name == "liulan")
            {
                // This label becomes the counter that UIManager.ShowClothCount and ClearClothCount
                // update.
                HumanUserControlInfo.clothCountLabel = tr.Find("Labelcount").GetComponent<UILabel>();
            }
            UIEventListener.Get(tr.gameObject).onClick = UIFunc;
        }
    }
    private void UIFunc(GameObject obj)
    {
        // Presses are dropped while IsClickButton reports no camera control mode.
        if (UIManager.IsClickButton())
        {
            return;
        }

        if (null != obj)
        {
            UIManager.UIFunc(obj);
        }
        else
        {
            Debug.LogError(obj.name + "未找到");
        }


    }
    private void AddBodyBtn(GameObject go)
    {
        BtnFunc(go.name);
    }
    private void ClothBack(GameObject go)
    {
    }
    /// <summary>
    /// AddBodyBtn is attached only to the save button, so in this file only the save branch is
    /// reached from a click.
    /// </summary>
    private void BtnFunc(string btnName)
    {
        if (btnName == "backMobile")
        {
            SendScript.BackMobile();
        }
        else if (btnName == "save")
        {
            UIManager.SaveBody(true);
        }

        else if (btnName == "titai")
        {
            GetMobile gm = GameObject.Find("3DRoom").GetComponent<GetMobile>();
            gm.TShowEvent();
        }
    }
}
