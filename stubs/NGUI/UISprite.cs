// Stand-in for NGUI's UISprite: only its fill amount (full at first, as NGUI's).
using UnityEngine;

public class UISprite : MonoBehaviour {
	public float fillAmount = 1f;
}
