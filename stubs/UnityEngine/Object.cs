// Stand-in for the Unity engine: UnityEngine.Object, the base of scene objects and assets. As in Unity, a
// destroyed object compares equal to null and converts to false.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Destroy waits for the frame's end, and FindObjectsOfType searches every scene root's
	/// hierarchy.
	/// </summary>
	public class Object
	{
		string nameValue;
		public virtual string name { get { return nameValue; } set { nameValue = value; } }
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		/// <summary>
		/// Gives just the name, unlike Unity, which adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object obj) { Player.destroyQueue.Add(obj); }
		public static void DestroyImmediate(Object obj) { Player.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original)
		{
			Component c = original as Component;
			GameObject copy = Player.Clone(c != null ? c.gameObject : (GameObject)original);
			return c != null ? copy.components[c.gameObject.components.IndexOf(c)] : copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject root in Player.roots.ToArray())
				found.AddRange(root.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}
}
