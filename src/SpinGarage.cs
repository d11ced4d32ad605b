/*
 * Spins a garage object around its vertical axis and orbits the main camera vertically around
 * lookAtTarget. SpinGarageArea passes drag deltas to ManualRotate. A mostly horizontal drag turns
 * the object directly; a mostly vertical one turns on camera pitch. OnDragEnd starts an eased
 * slowdown and schedules StopManual 1.5 s later, which restores speeds and leaves a small spin
 * direction for auto-rotation. LateUpdate applies inertia, auto-rotation, the optional
 * field-of-view zoom and pitch, then places the camera.
 */
using UnityEngine;

public class SpinGarage : MonoBehaviour
{
	public static SpinGarage Instance;

	[Header("_______ GENEL _______________________________")]
	[SerializeField]
	private bool autoRotate;

	[Space(5f)]
	[Header("_______ Y ROTATION __________________________")]
	[SerializeField]
	private Transform lookAtTarget;

	[SerializeField]
	private float yMinLimit;

	private bool zoomCamera;

	[HideInInspector]
	public bool manual;

	private Transform cam;

	private Quaternion orgCamRot;

	private Vector3 orgCamPos;

	private float y;

	private float yDirection;

	private bool yDonuyor;

	private Camera m_camera;

	private float smoothScroll;

	private Transform mTransform;

	private Vector3 orgCamAngles;

	private Quaternion camRotation;

	private Vector3 myOrgPos;

	private Quaternion myOrgRot;

	public float distance;

	private bool slowDown;

	[SerializeField]
	private float rotationSpeed = 0.35f;

	[SerializeField]
	private float yMaxLimit = 80f;

	[Space(5f)]
	[Header("_______ ZOOM __________________________")]
	[SerializeField]
	private float zoomSpeed = 10f;

	[SerializeField]
	private float minFov = 30f;

	[SerializeField]
	private float maxFov = 40f;

	[SerializeField]
	private float distanceMin = 4f;

	[SerializeField]
	private float distanceMax = 10f;

	private float orgXVelocity = 0.75f;

	private float orgYVelocity = 0.5f;

	private float velocity;

	private float yVelocity;

	private float xDirection;

	private bool canRotate = true;

	private string stopManualFunc = "StopManual";

	private void Awake()
	{
		Instance = this;
		mTransform = transform;
		myOrgPos = mTransform.localPosition;
		myOrgRot = mTransform.localRotation;
		velocity = orgXVelocity;
		yVelocity = orgYVelocity;
		xDirection *= -1f;
		GameObject cameraObj = GameObject.FindGameObjectWithTag("MainCamera");
		if (cameraObj != null)
		{
			cam = cameraObj.transform;
			orgCamRot = cam.localRotation;
			orgCamPos = cam.localPosition;
			orgCamAngles = cam.eulerAngles;
			y = cam.eulerAngles.x;
			// This initial gap stays the orbit radius for the camera placement in LateUpdate.
			distance = Vector3.Distance(cam.position, lookAtTarget.position);
			m_camera = cam.GetComponent<Camera>();
		}
	}

	private void OnEnable()
	{
		Reset();
	}

	public void Reset()
	{
		zoomCamera = false;
		canRotate = true;
		// Needs cam, which Awake sets only when an object tagged MainCamera exists.
		cam.localPosition = orgCamPos;
		cam.localRotation = orgCamRot;
		cam.eulerAngles = orgCamAngles;
		mTransform.localPosition = myOrgPos;
		mTransform.localRotation = myOrgRot;
	}

	private void LateUpdate()
	{
		if (canRotate)
		{
			if (slowDown)
			{
				yVelocity = Mathf.Lerp(yVelocity, 0f, Time.deltaTime * 3f);
				// Lerp toward 0 scales velocity by (1 - 4·deltaTime); at 60 fps that is about 6.7%
				// less each frame.
				velocity = Mathf.Lerp(velocity, 0f, Time.deltaTime * 4f);
				// Blends toward one step of -rotationSpeed*xDirection degrees, weighted by
				// velocity, so the spin fades as velocity falls.
				mTransform.rotation = Quaternion.Lerp(mTransform.rotation, Quaternion.Euler(0f, -rotationSpeed * xDirection, 0f) * mTransform.rotation, velocity);
			}
			if (!manual && autoRotate)
			{
				// Auto-rotation uses an eightfold step: with xDirection 0.4 from StopManual and
				// rotationSpeed 0.35, the target step is -1.12 degrees, blended in at weight 0.75.
				mTransform.rotation = Quaternion.Lerp(mTransform.rotation, Quaternion.Euler(0f, -rotationSpeed * 8f * xDirection, 0f) * mTransform.rotation, velocity);
			}
			if (zoomCamera)
			{
				m_camera.fieldOfView = Mathf.Lerp(m_camera.fieldOfView, maxFov, Time.deltaTime);
			}
			if (yDonuyor)
			{
				y -= yDirection * yVelocity * Time.deltaTime * 12f;
			}
			// Pitch is clamped to yMinLimit..yMaxLimit every frame, even when no pitch drag is
			// active.
			y = Custom.ClampAngle(y, yMinLimit, yMaxLimit);
			camRotation = Quaternion.Euler(y, orgCamAngles.y, orgCamAngles.z);
			cam.rotation = camRotation;
			// Places the camera distance units back along the rotated -Z axis from the target, so
			// it faces lookAtTarget.
			cam.position = camRotation * new Vector3(0f, 0f, -distance) + lookAtTarget.position;
		}
	}

	public void ManualRotate(Vector2 delta)
	{
		xDirection = delta.x;
		yDirection = delta.y;
		CancelInvoke(stopManualFunc);
		slowDown = false;
		yVelocity = orgYVelocity;
		velocity = orgXVelocity;
		manual = true;
		// The larger axis wins. Example: delta (30, 10) turns the object by 30 * -0.35 * 0.75 =
		// -7.875 degrees and stops pitching. Delta (5, 25) turns on pitching at 0.3 of yVelocity,
		// since 25 > 20.
		if (Mathf.Abs(xDirection) > Mathf.Abs(yDirection))
		{
			yDonuyor = false;
			if (Mathf.Abs(xDirection) > 50f)
			{
				velocity *= 0.3f;
			}
			mTransform.Rotate(0f, xDirection * -rotationSpeed * velocity, 0f);
		}
		else
		{
			if (Mathf.Abs(yDirection) > 20f)
			{
				yVelocity *= 0.3f;
			}
			yDonuyor = true;
		}
	}

	public void OnDragEnd()
	{
		CancelInvoke(stopManualFunc);
		slowDown = true;
		manual = false;
		// ManualRotate cancels this call, so a new drag within 1.5 s keeps manual control.
		Invoke(stopManualFunc, 1.5f);
	}

	private void StopManual()
	{
		yDonuyor = false;
		// Keeps only the sign of the last horizontal drag, so auto-rotation continues that way at
		// a fixed 0.4.
		xDirection = Mathf.Sign(xDirection) * 0.4f;
		slowDown = false;
		velocity = orgXVelocity;
	}

	private void OnDisable()
	{
		if (cam)
		{
			cam.localPosition = orgCamPos;
			cam.localRotation = orgCamRot;
		}
		zoomCamera = false;
	}

	public void OnLevelLoading()
	{
		StopManual();
		// Turns on auto-rotation and the field-of-view zoom toward maxFov whatever the inspector
		// settings are.
		autoRotate = true;
		zoomCamera = true;
	}
}
