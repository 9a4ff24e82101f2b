/// <summary>
/// 身体部位的默认尺寸(cm)和缩放范围
/// </summary>
public class HumanBodySize {
	/// <summary>
	/// Default size of the body part, in centimetres.
	/// </summary>
	public float defaultValue;
	/// <summary>
	/// Lower bound of the scale range; maxScaleValue below is its upper bound.
	/// </summary>
	public float minScaleValue;
	public float maxScaleValue;
}
