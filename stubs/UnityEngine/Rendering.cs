// Stand-in for the Unity engine: rendering and animation data. Nothing is drawn: shaders, materials and
// textures are names, and an Animation knows its clips and the one playing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Shader> loaded = new Dictionary<string, Shader>();
		internal Shader(string name) { this.name = name; }
		/// <summary>The build's shader of that name.</summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!loaded.TryGetValue(name, out s))
				loaded[name] = s = new Shader(name);
			return s;
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; }
	}

	/// <summary>material and materials are this renderer's own copies.</summary>
	public class Renderer : Component
	{
		public Material[] materials = { new Material(Shader.Find("Standard")) };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		internal override Component Copy()
		{
			Renderer r = (Renderer)base.Copy();
			r.materials = System.Array.ConvertAll(materials, m => new Material(m));
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class SkinnedCloth : Component
	{
		public bool enabled = true;
		public Vector3 randomAcceleration;
		public void SetEnabledFading(bool enabled, float interpolationTime) { this.enabled = enabled; }
	}

	public class AnimationState
	{
		public string name;
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> states = new List<AnimationState>();
		string playing;
		public bool Play(string animation)
		{
			if (!states.Exists(s => s.name == animation))
				return false;
			playing = animation;
			return true;
		}
		public bool IsPlaying(string name) { return playing == name; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
	}

	public class AsyncOperation { }
}
