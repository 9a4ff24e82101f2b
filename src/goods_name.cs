/// <summary>
/// 特殊物体的名字
/// </summary>
public class goods_name {
	//人物身体，ModelManage不修改它的shader
	public const string userType = "HumanModel";
	//头部和头发，使用头发的shader
	public const string shtfType = "shtf";
}
