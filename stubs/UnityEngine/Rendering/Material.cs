// Stand-in of the Unity engine (UnityEngine.Material and Shader, core module): data holders; a material
// keeps the values set on its properties (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader shader;
			if (!shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				shaders[name] = shader;
			}
			return shader;
		}
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Shader shader { get; set; }

		public Material(Shader shader)
		{
			this.shader = shader;
			colors["_Color"] = Color.white;
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string name, Color value) { colors[name] = value; }

		public Color GetColor(string name)
		{
			Color c;
			return colors.TryGetValue(name, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}

		public void SetFloat(string name, float value) { floats[name] = value; }

		public float GetFloat(string name)
		{
			float f;
			return floats.TryGetValue(name, out f) ? f : 0f;
		}

		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public Texture GetTexture(string name)
		{
			Texture t;
			return textures.TryGetValue(name, out t) ? t : null;
		}
	}
}
