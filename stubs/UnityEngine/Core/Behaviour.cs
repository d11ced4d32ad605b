// Stand-in of the Unity engine (UnityEngine.Behaviour, core module): enabled, with OnEnable/OnDisable
// for MonoBehaviours on active objects.
namespace UnityEngine
{
	public partial class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null) EngineLoop.EnabledChanged(mb);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
	}
}
