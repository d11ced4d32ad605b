// Stand-in of the Unity engine (UnityEngine.ScriptableObject, core module): CreateInstance fills the
// serialized fields as Unity does and calls Awake / OnEnable when the class has them.
using System;

namespace UnityEngine
{
	public partial class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			EngineSerializer.InitFields(so, 0);
			EngineLoop.s_ScriptableObjects.Add(so);
			EngineLoop.CallMessage(so, "Awake", null);
			EngineLoop.CallMessage(so, "OnEnable", null);
			return so;
		}
	}
}
