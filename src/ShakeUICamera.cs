/*
 * Moves this object each frame to a small offset taken from the player vehicle's tilt and its
 * driver bone's tilt. It starts only after the level enters Intro and the bone is found. Listening
 * to level state changes is tied to enable and disable.
 */
using UnityEngine;

public class ShakeUICamera : MonoBehaviour {
	VehicleController vehicleController;
	
	[SerializeField]
	Transform driverPivot;
	
	[SerializeField]
	Transform playerTransform;

	Transform m_transform;

	bool init;

	const string driverFrontPos = "DriverFrontPos";


	void Awake () {
		m_transform = transform;
	}

	void OnEnable () {
		Delegates.OnLevelStateChanged += OnLevelStateChanged;
	}

	void OnDisable () {
		Delegates.OnLevelStateChanged -= OnLevelStateChanged;
	}

	void OnLevelStateChanged (LevelState state) {
		if (state == LevelState.Intro) {

			// Looks for the vehicle by its Player tag; if no such object or bone exists, init
			// stays false and LateUpdate does nothing.
			GameObject go = GameObject.FindGameObjectWithTag("Player");
			if (go){
				playerTransform = go.transform;

				driverPivot = Custom.SearchHierarchyForBone(playerTransform, driverFrontPos, false);

				if(driverPivot != null){
					init = true;
				}
			}
		}
	}

	/// <summary>
	/// Smoothed horizontal offset kept across frames.
	/// </summary>
	float smoothX;

	void LateUpdate () {
		if(!init){
			return;
		}

		Vector3 pivotRot = driverPivot.rotation * Vector3.forward;
		pivotRot.z = 0f;

		Vector3 playerRot = playerTransform.rotation * Vector3.forward;
		// The vertical offset is the driver bone's forward y scaled by 0.19, for example 0.5 gives
		// 0.095.
		float z = pivotRot.y * 0.19f;

		// The player forward's y is capped to plus or minus 0.03; a value of 0.1 becomes 0.03.
		float x = Mathf.Clamp(playerRot.y, -0.03f, 0.03f);

		// At 30 fps the lerp factor is about 0.33, so smoothX covers a third of the gap each frame.
		smoothX = Mathf.Lerp(smoothX, x, Time.deltaTime * 10);

		// This sets the world position, not the local one.
		m_transform.position = new Vector3(-smoothX, z, 0f);
	}
}
