/*
 * Runs one AI vehicle's per-frame upkeep on top of VehicleComponent. It looks up sibling
 * components once, then each Update advances the waypoint tracker and lap timer. When the car has
 * been airborne or stuck too long, it moves the car back to its current waypoint. AIFixedUpdate
 * separately forwards the physics-rate step to the AI controller. CacheComponents, called from
 * ModeSettings, fills the references that the update methods use without null checks.
 */
using System;
using UnityEngine;

[Serializable]
public class AIComponent : VehicleComponent
{
	public VehicleAIObj vehicle;
	public LicenseAI licenseAI;
	public VehicleAIControl aiController;
	public WaypointProgressTracker waypointProgressTracker;
	public BoxCollider collider;

	public float lapTimer = 0f;

	private float wheelsOkTime;
	private float velocityOkTime;
    public bool stopTimer;

    public AIComponent(){
	}

	/// <summary>
	/// Assigns component references, waypoint indices and demo from copy; lapTimer, collider and
	/// the private timers keep their defaults.
	/// </summary>
	public AIComponent(AIComponent copy){
		vehicle = copy.vehicle;
		vehicleController = copy.vehicleController;
		recorder = copy.recorder;
		replayer = copy.replayer;
		spawnpoint = copy.spawnpoint;
		waypointProgressTracker = copy.waypointProgressTracker;
		aiController = copy.aiController;
		licenseAI = copy.licenseAI;
		currentWaypointInd = copy.currentWaypointInd;
		latestWaypointInd = copy.latestWaypointInd;
		demo = copy.demo;
        stopTimer = false;
    }

	/// <summary>
	/// Each lookup runs only while its field is null, so SetDriving(false), Init and Set each run
	/// once; those components must exist on self or the calls throw.
	/// </summary>
	public void CacheComponents(){

		if (m_transform == null)
			m_transform = self.transform;

		if (collider == null)
			collider = self.GetComponentInChildren<BoxCollider>();

		if (m_rigidbody == null)
			m_rigidbody = self.GetComponent<Rigidbody>();

		if (aiController == null) {
			aiController = self.GetComponent<VehicleAIControl>();
			aiController.SetDriving(false);
		}

		if (vehicleController == null) {
			vehicleController = self.GetComponent<VehicleController>();
			vehicleController.Init();
		}

		if (antiRollBar == null)
            antiRollBar = self.GetComponentInChildren<CarAntiRollBar>();

        if (recorder == null)
            recorder = self.GetComponent<ObjectRecorder>();

        if (replayer == null)
            replayer = self.GetComponent<ObjectReplayer>();

		if (waypointProgressTracker == null) {
			waypointProgressTracker = self.GetComponent<WaypointProgressTracker>();
			waypointProgressTracker.Set();
		}
	}

	public void ChangeToRefreshLayer(){
		collider.gameObject.layer = Layers.aiRefreshLayer;
	}

	/// <summary>
	/// Two separate windows. The car is righted once fewer than 3 wheels are grounded for longer
	/// than refreshTimeLimit, or once it is slow with an offroad collision for that long. For
	/// example, with a limit of 3 and the last good frame at 10.0, righting happens on the first
	/// frame after 13.0.
	/// </summary>
	public void CheckForRefresh(){
		if (vehicleController.groundedWheelCount < 3) {
			if (Time.time > wheelsOkTime + refreshTimeLimit) {
				RightCar();
			}
		}
		else {
			wheelsOkTime = Time.time;
		}

		// The speed threshold is 0.8 times refreshSpeedLimit squared (a limit of 5 gives 20), and
		// only this check honours canRefresh.
		if (vehicleController.currentVelocityMagnitude < (refreshSpeedLimit * refreshSpeedLimit) * 0.8f && vehicleController.hasOffroadCollision) {
			if (Time.time > velocityOkTime + refreshTimeLimit) {
				if (canRefresh)
					RightCar();
			}
		}
		else {
			// Any frame that is not stuck restarts the window, as for the wheels above.
			velocityOkTime = Time.time;
		}
	}

	/// <summary>
	/// Velocity is zeroed both before and after the teleport, and both windows restart so the next
	/// frame does not trigger again.
	/// </summary>
	private void RightCar(){
		m_rigidbody.velocity = Vector3.zero;
		m_rigidbody.angularVelocity = Vector3.zero;

		wheelsOkTime = Time.time;
		velocityOkTime = Time.time;
		collider.gameObject.layer = Layers.aiRefreshLayer;

		Transform waypoint = LevelManager.Instance.GetWaypoint(currentWaypointInd);
		m_transform.position = waypoint.position;
		m_transform.rotation = waypoint.rotation;

		m_rigidbody.velocity = Vector3.zero;
		m_rigidbody.angularVelocity = Vector3.zero;
		waypointProgressTracker.Set(currentWaypointInd);
	}

	public void Update(bool m_canRefresh){

		if (waypointProgressTracker.enabled)
			waypointProgressTracker.CustomUpdate();
		
		canRefresh = m_canRefresh; 

        if (!stopTimer)
		    lapTimer += Time.deltaTime;

		CheckForRefresh();

		BaseUpdate();
	}

	public void AIFixedUpdate(){
        
        if (aiController.enabled)
			aiController.CustomFixedUpdate();
	}

    public void StopTimer()
    {
        stopTimer = true;
    }

	public void ModeSettings(){
		CacheComponents();
		aiController.enabled = !demo;
		waypointProgressTracker.enabled = !demo;
		BaseModeSettings();
	}

}
