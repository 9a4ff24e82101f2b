// Stand-in for the Unity engine: Transform. World positions compose translations only: a parent's rotation
// and scale do not move or scale its children (position = parent's position + localPosition), and
// rotation is the object's own (localRotation is the same value).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentValue != null)
				parentValue.children.Remove(this);
			else
				Player.roots.Remove(gameObject);
			parentValue = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			else if (!gameObject.isAsset)
				Player.roots.Add(gameObject);
			if (worldPositionStays)
				position = world;
		}
		public Transform root { get { return parentValue == null ? this : parentValue.root; } }

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			rotation = relativeTo == Space.World ? q * rotation : rotation * q;
		}
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			rotation = relativeTo == Space.World ? q * rotation : rotation * q;
		}

		/// <summary>A direct child by name, or a path "a/b" down from here.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
