// Stand-in for NGUI's UIEventListener: forwards the OnClick message to a delegate.
using UnityEngine;

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate (GameObject go);

	public VoidDelegate onClick;

	void OnClick () {
		if (onClick != null)
			onClick(gameObject);
	}

	// The listener on go, added when it has none.
	public static UIEventListener Get (GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
