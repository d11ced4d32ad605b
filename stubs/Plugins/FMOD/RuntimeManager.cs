// Stand-in of FMOD's Unity integration (FMODUnity.RuntimeManager, RuntimeUtils): makes event instances
// (see EventInstance) and keeps the listener's place; no sound.
using FMOD;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
	public static partial class RuntimeManager
	{
		static Transform listener;

		public static EventInstance CreateInstance(string path)
		{
			return new EventInstance();
		}

		public static void SetListenerLocation(Transform location)
		{
			listener = location;
		}
	}

	public static partial class RuntimeUtils
	{
		public static ATTRIBUTES_3D To3DAttributes(Transform transform, Rigidbody rigidbody)
		{
			var attributes = new ATTRIBUTES_3D
			{
				position = ToVector(transform.position),
				forward = ToVector(transform.forward),
				up = ToVector(transform.up)
			};
			if (rigidbody != null)
				attributes.velocity = ToVector(rigidbody.velocity);
			return attributes;
		}

		static VECTOR ToVector(Vector3 v)
		{
			return new VECTOR { x = v.x, y = v.y, z = v.z };
		}
	}
}
