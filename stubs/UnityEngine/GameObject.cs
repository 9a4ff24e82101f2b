// Stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour. Script messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnGUI and SendMessage) are found by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, kept, isAsset;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			isAsset = Player.creatingAsset;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (!isAsset)
				Player.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Deactivating sends no OnDisable to the scripts in this stub, unlike Unity, which calls
		/// OnDisable on each enabled script that leaves the active hierarchy.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (!was && activeInHierarchy)
				foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
					Player.Wake(b);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Player.Added(c);
			return c;
		}
		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					return (T)c;
			return null;
		}
		/// <summary>Active objects only, this object first, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : Object
		{
			List<T> list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list) where T : Object
		{
			if (!go.activeSelfValue || go.destroyed)
				return;
			foreach (Component c in go.components)
				if (c is T && !c.destroyed)
					list.Add(c as T);
			foreach (Transform child in go.transform.children.ToArray())
				Collect(child.gameObject, list);
		}

		public void SendMessage(string methodName) { Send(methodName, false, null); }
		public void SendMessage(string methodName, object value) { Send(methodName, true, value); }
		void Send(string methodName, bool withValue, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null)
					continue;
				MethodInfo m = (withValue ? Player.FindMethod(b.GetType(), methodName, 1) : null) ?? Player.FindMethod(b.GetType(), methodName, 0);
				if (m == null)
					continue;
				received = true;
				Player.Call(b, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active object whose name is the given one, or whose path ends with the given path.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject root in Player.roots.ToArray())
			{
				GameObject found = Find(root, root.name, name);
				if (found != null)
					return found;
			}
			return null;
		}
		static GameObject Find(GameObject go, string path, string name)
		{
			if (!go.activeSelfValue)
				return null;
			if (go.name == name || path == name || path.EndsWith("/" + name))
				return go;
			foreach (Transform child in go.transform.children)
			{
				GameObject found = Find(child.gameObject, path + "/" + child.name, name);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Object { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		/// <summary>The copy that Instantiate gives this component.</summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			// Turning it off sends no OnDisable in this stub, unlike Unity, which calls OnDisable
			// when an enabled behaviour on an active object is disabled.
			set
			{
				bool was = enabledValue;
				enabledValue = value;
				MonoBehaviour b = this as MonoBehaviour;
				if (!was && value && b != null && b.hasAwoken && gameObject.activeInHierarchy)
					Player.Message(b, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool hasAwoken, hasStarted;

		public void Invoke(string methodName, float time)
		{
			Player.invokes.Add(new Player.Pending { owner = this, method = methodName, time = Time.time + time });
		}
		public void CancelInvoke(string methodName)
		{
			Player.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
		}
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Player.Step(c);
			return c;
		}
		public static void print(object message) { Debug.Log(message); }
		internal override Component Copy()
		{
			MonoBehaviour b = (MonoBehaviour)base.Copy();
			b.hasAwoken = b.hasStarted = false;
			return b;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
	}

	public class HideInInspector : Attribute { }
}
