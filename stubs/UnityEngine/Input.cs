// Stand-in for the Unity engine: input, the screen, cameras and physics. The host feeds one touch; a
// touch that begins counts as mouse button 0 that frame, as on a phone. Cameras are plain orthographic
// ones, and rays hit the world-aligned boxes of active BoxColliders.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public int tapCount;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		internal static Touch? touch;

		/// <summary>For the host: a touch that begins at that screen point next frame.</summary>
		public static void BeginTouch(Vector2 position, int tapCount)
		{
			touch = new Touch { phase = TouchPhase.Began, position = position, tapCount = tapCount };
		}
		/// <summary>For the host: the touch moves by delta next frame.</summary>
		public static void MoveTouch(Vector2 delta)
		{
			if (touch == null)
				return;
			Touch t = touch.Value;
			t.phase = TouchPhase.Moved;
			t.deltaPosition = delta;
			t.position = t.position + delta;
			touch = t;
		}
		/// <summary>For the host: the touch ends next frame.</summary>
		public static void EndTouch()
		{
			if (touch == null)
				return;
			Touch t = touch.Value;
			t.phase = TouchPhase.Ended;
			t.deltaPosition = new Vector2(0, 0);
			touch = t;
		}
		internal static void NextFrame()
		{
			if (touch == null)
				return;
			Touch t = touch.Value;
			if (t.phase == TouchPhase.Ended)
			{
				touch = null;
				return;
			}
			t.phase = TouchPhase.Stationary;
			t.deltaPosition = new Vector2(0, 0);
			touch = t;
		}

		public static int touchCount { get { return touch == null ? 0 : 1; } }
		public static Touch GetTouch(int index) { return touch.Value; }
		public static float GetAxis(string axisName)
		{
			if (touch == null)
				return 0;
			return axisName == "Mouse X" ? touch.Value.deltaPosition.x : axisName == "Mouse Y" ? touch.Value.deltaPosition.y : 0;
		}
		public static bool GetMouseButtonDown(int button) { return button == 0 && touch != null && touch.Value.phase == TouchPhase.Began; }
		public static Vector3 mousePosition { get { return touch == null ? Vector3.zero : (Vector3)touch.Value.position; } }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / HalfWidth + 1) * Screen.width / 2, (local.y / orthographicSize + 1) * Screen.height / 2, local.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((position.x * 2 / Screen.width - 1) * HalfWidth, (position.y * 2 / Screen.height - 1) * orthographicSize, 0);
			return new Ray(transform.position + transform.rotation * local, transform.forward);
		}
	}

	public class Collider : Component { }

	/// <summary>A box around the object's position, aligned with the world axes.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				Vector3 min = box.transform.position + box.center - box.size / 2, max = min + box.size;
				float near = 0, far = maxDistance;
				if (!Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far)
					|| !Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)
					|| !Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far))
					continue;
				if (!hit || near < hitInfo.distance)
				{
					hit = true;
					hitInfo.collider = box;
					hitInfo.distance = near;
					hitInfo.point = ray.origin + ray.direction * near;
				}
			}
			return hit;
		}
		static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1e-6f)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public enum EventType { mouseDown, mouseUp, mouseDrag }

	/// <summary>The editor's mouse events; the app runs as a phone, where there are none.</summary>
	public class Event
	{
		public static Event current { get { return new Event(); } }
		public bool isMouse;
		public EventType type;
		public int clickCount;
		public Vector2 mousePosition;
	}
}
