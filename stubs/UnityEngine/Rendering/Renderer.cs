// Stand-in of the Unity engine (UnityEngine.Renderer, MeshRenderer, SpriteRenderer, core module): data
// holders. As in Unity, reading material gives this renderer its own copy of the shared material.
namespace UnityEngine
{
	public partial class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		bool[] m_Own = new bool[0];

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { sharedMaterials = new Material[] { value }; }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set
			{
				m_Materials = (Material[])value.Clone();
				m_Own = new bool[m_Materials.Length];
			}
		}

		public Material material
		{
			get { return m_Materials.Length > 0 ? OwnMaterial(0) : null; }
			set { materials = new Material[] { value }; }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++) OwnMaterial(i);
				return (Material[])m_Materials.Clone();
			}
			set
			{
				m_Materials = (Material[])value.Clone();
				m_Own = new bool[m_Materials.Length];
				for (int i = 0; i < m_Own.Length; i++) m_Own[i] = true;
			}
		}

		Material OwnMaterial(int i)
		{
			if (!m_Own[i] && m_Materials[i] != null)
			{
				Material copy = new Material(m_Materials[i]);
				copy.name = m_Materials[i].name + " (Instance)";
				m_Materials[i] = copy;
			}
			m_Own[i] = true;
			return m_Materials[i];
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
