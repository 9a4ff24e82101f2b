// Stand-in for the Unity engine: Application, Debug, Time, PlayerPrefs and Resources. Debug lines and the
// scripts' ExternalCalls (how they speak to the shop's app and page) go to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel;
		/// <summary>At the end of this frame the other objects go and that scene is built.</summary>
		public static void LoadLevel(int index) { Player.LoadLevel(index); }
		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.Out.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args.Select(a => a == null ? "" : a.ToString())) + ")");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Out.WriteLine("ERROR: " + message); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Resources
	{
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		/// <summary>For the host: the prefab leaves the scene and is served by Load.</summary>
		public static void Register(string name, GameObject prefab)
		{
			Player.roots.Remove(prefab);
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>())
				t.gameObject.isAsset = true;
			prefabs[name] = prefab;
		}
		public static Object Load(string path)
		{
			GameObject prefab;
			return prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}
}
