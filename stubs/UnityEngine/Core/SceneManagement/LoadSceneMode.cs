// Stand-in of the Unity engine (UnityEngine.SceneManagement.LoadSceneMode, core module).
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}
}
