// Stand-in of the Unity engine (UnityEngine.Events.UnityAction, core module): the delegate types of
// SceneManager's events.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
