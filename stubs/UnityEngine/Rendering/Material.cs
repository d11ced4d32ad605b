// Stand-in of the Unity engine (UnityEngine.Material and Shader, core module): data holders; a material
// keeps the colours and textures set on its properties (nothing is drawn).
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
		readonly Shader shader;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		// The shader's main colour starts white.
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
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color
		{
			get
			{
				Color c;
				return colors.TryGetValue("_Color", out c) ? c : new Color(0f, 0f, 0f, 0f);
			}
			set { SetColor("_Color", value); }
		}

		public void SetColor(string name, Color value) { colors[name] = value; }

		public void SetTexture(string name, Texture value) { textures[name] = value; }
	}
}
