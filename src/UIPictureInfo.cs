/*
 * Inspector-visible strings describing one picture entry: identifiers, type and URLs.
 */
using UnityEngine;
public class UIPictureInfo : MonoBehaviour {
    public string goods_id;
    public string type;
    public string mod_id;
    public string ui_url;
    public string mod_url;
    public string type_name;

}
