// Stand-in of the Unity engine (UnityEngine.Light, core module): a data holder (nothing is lit).
namespace UnityEngine
{
	public enum LightShadows
	{
		None = 0,
		Hard = 1,
		Soft = 2
	}

	public partial class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public LightShadows shadows { get; set; }
		public float shadowStrength { get; set; } = 1f;
	}
}
