// Stand-in for NGUI's UIPlayTween: playing forward shows the target, playing in reverse hides it.
using UnityEngine;

public class UIPlayTween : MonoBehaviour {
	// The object shown or hidden; this object when null.
	public GameObject tweenTarget;

	public void Play (bool forward) {
		GameObject target = tweenTarget == null ? gameObject : tweenTarget;
		target.SetActive(forward);
	}
}
