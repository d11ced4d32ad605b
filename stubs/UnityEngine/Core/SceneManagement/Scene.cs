// Stand-in of the Unity engine (UnityEngine.SceneManagement.Scene, core module): a handle on a loaded
// scene (or an invalid one).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public partial struct Scene
	{
		internal readonly EngineScene m_Data;

		internal Scene(EngineScene data) { m_Data = data; }

		public string name { get { return m_Data == null ? null : m_Data.name; } }
		public int buildIndex { get { return m_Data == null ? -1 : m_Data.buildIndex; } }
		public bool isLoaded { get { return m_Data != null && m_Data.isLoaded; } }
		public int handle { get { return m_Data == null ? 0 : m_Data.handle; } }

		public bool IsValid() { return m_Data != null; }

		// The scene's objects without a parent, in creation order.
		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in EngineLoop.LiveObjects())
				if ((object)go.m_Transform.m_Parent == null && go.m_Scene == m_Data) roots.Add(go);
			return roots.ToArray();
		}

		public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_Data == rhs.m_Data; }
		public static bool operator !=(Scene lhs, Scene rhs) { return lhs.m_Data != rhs.m_Data; }
		public override bool Equals(object other) { return other is Scene && ((Scene)other).m_Data == m_Data; }
		public override int GetHashCode() { return handle; }
	}
}
