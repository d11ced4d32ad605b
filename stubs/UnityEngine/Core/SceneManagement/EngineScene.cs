// Stand-in of the Unity engine's scene data (no Unity class of this name): what a Scene handle points at.
namespace UnityEngine
{
	internal sealed class EngineScene
	{
		static int s_NextHandle = 1;

		internal readonly string name;
		internal readonly int buildIndex;
		internal readonly int handle = s_NextHandle++;
		internal bool isLoaded;

		internal EngineScene(string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}
	}
}
