/// <summary>
/// 一个缩略图的信息，和网页传来的json一致
/// </summary>
public class ClothModelMapPicInfo {
	/// <summary>
	/// ClothType copies these five fields to and from UIPictureInfo one by one.
	/// </summary>
	public string goods_id;
	public string type;
	public string mod_id;
	public string ui_url;
	public string mod_url;
}
