// Stand-in for the Unity engine's Material and Shader, written for this project: a material keeps its shader, properties and keywords.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name yields a shader here, created on first request and cached by name, whereas
		/// Unity's Shader.Find returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader shader;
			if (!found.TryGetValue(name, out shader))
			{
				found[name] = shader = new Shader();
				shader.name = name;
			}
			return shader;
		}
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		HashSet<string> keywords = new HashSet<string>();
		internal Renderer owner;

		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "";
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			props = new Dictionary<string, object>(source.props);
			keywords = new HashSet<string>(source.keywords);
		}

		T Get<T>(string key, T fallback)
		{
			object value;
			return props.TryGetValue(key, out value) && value is T ? (T)value : fallback;
		}

		// Every material has the colour and main texture that color and mainTexture stand for.
		public bool HasProperty(string name) { return name == "_Color" || name == "_MainTex" || props.ContainsKey(name); }
		public void SetFloat(string name, float value) { props[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetColor(string name, Color value) { props[name] = value; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetVector(string name, Vector4 value) { props[name] = value; }
		public Vector4 GetVector(string name) { return Get(name, new Vector4(0, 0, 0, 0)); }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetTextureOffset(string name, Vector2 value) { props[name + "#offset"] = value; }
		public void SetTextureScale(string name, Vector2 value) { props[name + "#scale"] = value; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void EnableKeyword(string keyword) { keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { keywords.Remove(keyword); }
		public string[] shaderKeywords
		{
			get { return new List<string>(keywords).ToArray(); }
			set { keywords = new HashSet<string>(value); }
		}
	}
}
