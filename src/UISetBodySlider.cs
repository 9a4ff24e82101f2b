/*
 * Maps one body measurement in real units onto an NGUI slider and its countLabel. Awake clamps
 * curVlaue into the minVlaue to maxVlaue range and keeps it as the initial value. It then sets
 * scaleMin and scaleMax as min and max divided by curVlaue, so any value is placed by its ratio to
 * curVlaue. The parent group registers with UIManager under its own name.
 */
using UnityEngine;

public class UISetBodySlider : MonoBehaviour
{
    public float minVlaue;
    public float maxVlaue;
    public float curVlaue;
    public string changVlaue;
    public float scaleMin;
    public float scaleMax;
    [HideInInspector]
    public UISlider uislider;
    [HideInInspector]
    public UILabel uil;
    private float initCur;
    void Awake()
    {
        if (minVlaue == 0)
        {
            Debug.LogError("不能为零");
        }
        if (maxVlaue == 0)
        {
            Debug.LogError("不能为零");
        }
        if (curVlaue < minVlaue)
        {
            curVlaue = minVlaue;
        }
        else if (curVlaue > maxVlaue)
        {
            curVlaue = maxVlaue;
        }
        initCur = curVlaue;
        uislider = GetComponent<UISlider>();
        // Example: min 150, max 190, cur 170 give scaleMin 0.882, scaleMax 1.118 and a slider
        // position of 0.5.
        uislider.value = sliderValue(minVlaue, maxVlaue, curVlaue);

        Transform tran = uislider.transform.parent.Find("countLabel");
        if (null == tran)
        {
            Debug.LogError(uislider.transform.parent.name + "未找到!");
        }
        uil = tran.GetComponent<UILabel>();
        uil.text = curVlaue.ToString();
        UIManager.AddBodyPosDic(transform.parent.name, transform.parent);
        ChangeCurValue();

    }

    public void InitValue()
    {
        curVlaue = initCur;
        uislider.value = sliderValue(minVlaue, maxVlaue, curVlaue);
        uil.text = curVlaue.ToString();
    }

    /// <summary>
    /// 显示初始化参数，不需要计算UISlider的value值
    /// </summary>
    public void InitValue(float _value)
    {
        // -1 means the value stored in Awake. With the numbers above, 180 gives ratio 1.059 and
        // slider position 0.75.
        if (_value == -1)
        {
            _value = initCur;
        }
        float cura = _value / curVlaue;
        float x = cura - scaleMin;
        x = x / (scaleMax - scaleMin);
        uislider.value = x;
        uil.text = _value.ToString();
    }
    /// <summary>
    /// 显示从html传来的值
    /// </summary>
    public float UISliderValue(float _value)
    {
        // Same mapping as InitValue(float), but returns the position instead of setting it, while
        // still updating the label.
        float cura = _value / curVlaue;
        float x = cura - scaleMin;
        x = x / (scaleMax - scaleMin);
        uil.text = _value.ToString();
        return x;
    }
    /// <summary>
    /// The min, max and curValue parameters are ignored and the fields are used instead. scaleMin
    /// and scaleMax are set here as a side effect, and InitValue(float) relies on them.
    /// </summary>
    float sliderValue(float min, float max, float curValue)
    {
        scaleMin = minVlaue / curVlaue;
        scaleMax = maxVlaue / curVlaue;
        float z = (1 - scaleMin) / (scaleMax - scaleMin);
        return z;
    }
    /// <summary>
    /// changVlaue holds the label text that UIManager.SaveBodyParam sends, which falls back to
    /// curVlaue when it is empty.
    /// </summary>
    public void ChangeCurValue()
    {
        if (null == uil)
        {
            return;
        }
        changVlaue = uil.text;


    }

}
