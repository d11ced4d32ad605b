// Stand-in of the Unity engine (UnityEngine.Camera, core module): a data holder that draws nothing;
// its projections are real (perspective, from its Transform, fieldOfView and the screen's aspect).
namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera cam in FindObjectsOfType<Camera>())
					if (cam.isActiveAndEnabled && cam.gameObject.tag == "MainCamera") return cam;
				return null;
			}
		}

		// x, y in 0..1 across the view, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tanHalf = (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(
				0.5f + 0.5f * local.x / (local.z * tanHalf * aspect),
				0.5f + 0.5f * local.y / (local.z * tanHalf),
				local.z);
		}
	}
}
