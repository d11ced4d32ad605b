// Stand-in of FMOD's core API types (FMOD.RESULT, FMOD.VECTOR, FMOD.ATTRIBUTES_3D): no sound system.
namespace FMOD
{
	public enum RESULT
	{
		OK
	}

	public partial struct VECTOR
	{
		public float x;
		public float y;
		public float z;
	}

	public partial struct ATTRIBUTES_3D
	{
		public VECTOR position;
		public VECTOR velocity;
		public VECTOR forward;
		public VECTOR up;
	}
}
