// Stand-in for the Unity engine: WWW and asset bundles, with no network. The answer to http(s)://HOST/PATH
// is the file HOST/PATH under the folder named by WWW_ROOT (stubs/web under the working folder when it is
// not set): that folder plays the shop's server. Any other address is a local file path.
//
// A model file (what an asset bundle holds here) is text, one object a line, two spaces of indent per
// level: the object's name, then optional fields after " | ": "@x,y,z" its local position,
// "Animation:clip1,clip2,..." or a component's type name (an engine type, or a script's). Lines starting
// with # are comments.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		readonly string url;
		readonly byte[] data;
		public readonly string error;

		public WWW(string url)
		{
			this.url = url;
			string path = url;
			int scheme = url.IndexOf("://", StringComparison.Ordinal);
			if (url.StartsWith("http", StringComparison.Ordinal) && scheme > 0)
				path = Path.Combine(Environment.GetEnvironmentVariable("WWW_ROOT") ?? Path.Combine("stubs", "web"), url.Substring(scheme + 3));
			if (File.Exists(path))
				data = File.ReadAllBytes(path);
			else
				error = "404 Not Found: " + url;
		}

		public bool isDone { get { return true; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return new Texture2D(1, 1) { name = url }; } }
		public AssetBundle assetBundle { get { return data == null ? null : new AssetBundle { mainAsset = LoadModel(text) }; } }

		public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' ')); }

		static GameObject LoadModel(string model)
		{
			GameObject root = null;
			var parents = new System.Collections.Generic.List<Transform>();
			Player.creatingAsset = true;
			try
			{
				foreach (string line in model.Split('\n'))
				{
					string trimmed = line.Trim();
					if (trimmed.Length == 0 || trimmed.StartsWith("#", StringComparison.Ordinal))
						continue;
					int level = (line.Length - line.TrimStart(' ').Length) / 2;
					string[] fields = trimmed.Split(new[] { " | " }, StringSplitOptions.None);
					GameObject go = new GameObject(fields[0].Trim());
					parents.RemoveRange(level, parents.Count - level);
					if (level > 0)
						go.transform.SetParent(parents[level - 1], false);
					else
						root = go;
					parents.Add(go.transform);
					for (int i = 1; i < fields.Length; i++)
						AddField(go, fields[i].Trim());
				}
			}
			finally
			{
				Player.creatingAsset = false;
			}
			return root;
		}

		static void AddField(GameObject go, string field)
		{
			if (field.StartsWith("@", StringComparison.Ordinal))
			{
				string[] v = field.Substring(1).Split(',');
				go.transform.localPosition = new Vector3(Parse(v[0]), Parse(v[1]), Parse(v[2]));
			}
			else if (field.StartsWith("Animation:", StringComparison.Ordinal))
			{
				Animation anim = go.AddComponent<Animation>();
				foreach (string clip in field.Substring(10).Split(','))
					anim.states.Add(new AnimationState { name = clip.Trim() });
			}
			else
			{
				Component c = go.AddComponent(FindType(field));
				Renderer r = c as Renderer;
				if (r != null)
					r.material = new Material(new Shader("Standard"));	// the bundle's own shader, not the build's
			}
		}

		static float Parse(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		static Type FindType(string name)
		{
			Type t = typeof(WWW).Assembly.GetType("UnityEngine." + name);
			if (t != null)
				return t;
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				if ((t = assembly.GetType(name)) != null && typeof(Component).IsAssignableFrom(t))
					return t;
			throw new ArgumentException("no component type " + name);
		}
	}

	public class AssetBundle
	{
		/// <summary>A prefab, outside the scene: Instantiate puts a copy in it.</summary>
		public Object mainAsset;
	}
}
