/*
 * Rotates its object by -speed degrees about z every frame, so the spin rate follows the frame
 * rate.
 */
using UnityEngine;

/// <summary>
/// 加载中动画
/// </summary>
public class UILoading : MonoBehaviour
{
	public float speed = 6f;
	void Update ()
	{
		transform.Rotate(Vector3.forward,-speed);
	}
}
