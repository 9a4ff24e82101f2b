// Stand-in for the Unity engine: the player loop, which the host drives. It holds the scene (its root
// objects), runs the scripts' messages frame by frame, their invokes and coroutines, destroys objects at
// the end of a frame and loads the scenes that the host registered. An exception thrown by a script is
// logged as an error and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal class Pending
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float time;
		}

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool creatingAsset;
		internal static int frameCount;
		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static List<MonoBehaviour> toWake;
		static int levelToLoad = -1;

		/// <summary>The root objects of the scene, in creation order, kept ones too.</summary>
		public static List<GameObject> Roots { get { return roots; } }

		/// <summary>A fresh player: every object gone, and prefs, prefabs, scenes, input and time cleared.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray())
				DestroyNow(root);
			roots.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			scenes.Clear();
			levelToLoad = -1;
			frameCount = 0;
			Time.time = Time.deltaTime = 0;
			PlayerPrefs.values.Clear();
			Resources.prefabs.Clear();
			Input.touch = null;
			Random.source = new System.Random(0);
		}

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		/// <summary>Every object not kept by DontDestroyOnLoad is destroyed and the scene is built; its
		/// objects' Awake and OnEnable run once all of them exist, in creation order.</summary>
		public static void LoadScene(int index)
		{
			foreach (GameObject root in roots.ToArray())
				if (!root.kept)
					DestroyNow(root);
			Application.loadedLevel = index;
			toWake = new List<MonoBehaviour>();
			try
			{
				scenes[index]();
			}
			finally
			{
				List<MonoBehaviour> built = toWake;
				toWake = null;
				foreach (MonoBehaviour b in built)
					if (b && b.gameObject.activeInHierarchy)
						Wake(b);
			}
		}

		/// <summary>Runs one frame of the given length.</summary>
		public static void Frame(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Live())
				if (!b.hasStarted)
				{
					b.hasStarted = true;
					Message(b, "Start");
				}
			foreach (MonoBehaviour b in Live())
				if (b.hasStarted)
					Message(b, "Update");
			foreach (Pending p in invokes.ToArray())
				if (p.time <= Time.time && invokes.Remove(p) && p.owner)
					Message(p.owner, p.method);
			foreach (Coroutine c in coroutines.ToArray())
				if (c.frame < frameCount && Ready(c))
					Step(c);
			foreach (MonoBehaviour b in Live())
				if (b.hasStarted)
					Message(b, "LateUpdate");
			foreach (MonoBehaviour b in Live())
				if (b.hasStarted)
					Message(b, "OnGUI");
			foreach (Object o in destroyQueue.ToArray())
				DestroyNow(o);
			destroyQueue.Clear();
			behaviours.RemoveAll(b => !b);
			Input.NextFrame();
			if (levelToLoad >= 0)
			{
				int index = levelToLoad;
				levelToLoad = -1;
				LoadScene(index);
			}
		}

		internal static void LoadLevel(int index) { levelToLoad = index; }

		static List<MonoBehaviour> Live()
		{
			return behaviours.FindAll(b => b && b.hasAwoken && b.enabled && b.gameObject.activeInHierarchy);
		}

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.gameObject.isAsset)
				return;
			behaviours.Add(b);
			if (toWake != null)
				toWake.Add(b);
			else if (c.gameObject.activeInHierarchy)
				Wake(b);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.hasAwoken)
			{
				b.hasAwoken = true;
				Message(b, "Awake");
			}
			if (b.enabled && b)
				Message(b, "OnEnable");
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			go.transform.SetParent(null, false);
			roots.Remove(go);
			MarkDestroyed(go);
		}
		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				MarkDestroyed(child.gameObject);
		}

		/// <summary>A copy of the object and its children, in the scene; its scripts wake once it is whole.</summary>
		internal static GameObject Clone(GameObject original)
		{
			List<MonoBehaviour> outer = toWake;
			toWake = new List<MonoBehaviour>();
			GameObject copy = Copy(original, null);
			copy.name = original.name + "(Clone)";
			List<MonoBehaviour> built = toWake;
			toWake = outer;
			foreach (MonoBehaviour b in built)
				if (toWake != null)
					toWake.Add(b);
				else if (b && b.gameObject.activeInHierarchy)
					Wake(b);
			return copy;
		}
		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name);
			go.layer = original.layer;
			go.activeSelfValue = original.activeSelfValue;
			Transform t = go.transform;
			if (parent != null)
				t.SetParent(parent, false);
			t.localPosition = original.transform.localPosition;
			t.localScale = original.transform.localScale;
			t.rotation = original.transform.rotation;
			for (int i = 1; i < original.components.Count; i++)
			{
				Component c = original.components[i].Copy();
				c.gameObject = go;
				go.components.Add(c);
				Added(c);
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, t);
			return go;
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		/// <summary>An instance method of that name taking that many arguments, private ones and base classes' too.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argCount)
						found = m;
			methods[key] = found;
			return found;
		}

		internal static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m != null)
				Call(b, m, null);
		}

		internal static void Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (Exception e)
			{
				LogException(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		static void LogException(Exception e)
		{
			string at = e.StackTrace == null ? "" : " " + e.StackTrace.Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + at);
		}

		static bool Ready(Coroutine c)
		{
			WWW www = c.routine.Current as WWW;
			return www == null || www.isDone;
		}

		/// <summary>Runs a coroutine to its next yield; it is resumed in a later frame.</summary>
		internal static void Step(Coroutine c)
		{
			c.frame = frameCount;
			bool more = false;
			try
			{
				more = c.owner && c.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
			}
			if (!more)
				coroutines.Remove(c);
			else if (!coroutines.Contains(c))
				coroutines.Add(c);
		}
	}
}
