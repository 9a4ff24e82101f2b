// Stand-in for NGUI's UIScrollBar: a slider (value, onChange) with a bar size (1 at first, as NGUI's).
public class UIScrollBar : UISlider {
	public float barSize = 1f;
}
