// Stand-in of the Unity engine (UnityEngine.Renderer, MeshRenderer, SpriteRenderer, core module): data
// holders. As in Unity, reading material gives this renderer its own copy of the shared material.
namespace UnityEngine
{
	public partial class Renderer : Component
	{
		Material m_Material;
		bool m_OwnMaterial;

		public Material sharedMaterial
		{
			get { return m_Material; }
			set
			{
				m_Material = value;
				m_OwnMaterial = false;
			}
		}

		public Material material
		{
			get
			{
				if (!m_OwnMaterial && m_Material != null)
				{
					Material copy = new Material(m_Material);
					copy.name = m_Material.name + " (Instance)";
					m_Material = copy;
					m_OwnMaterial = true;
				}
				return m_Material;
			}
		}
	}

	public partial class MeshRenderer : Renderer
	{
	}

	public partial class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}
}
