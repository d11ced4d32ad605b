/*
 * Runs the player vehicle's per-frame upkeep on top of VehicleComponent: caching sibling
 * components, applying a paint colour or style, summing horizontal distance and putting the car
 * back on track. Update stores canRefresh and advances the waypoint tracker. It then either runs
 * the refresh checks or, during a refresh, keeps notifying the tracker. RightCar starts a refresh,
 * and Update ends it about one second later. ModeSettings fills the references the other methods
 * rely on.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerComponent : VehicleComponent
{
	public Vehicle vehicle;
	public VehicleAudioController vehicleAudioController;
	public VehicleTireEffects vehicleTireFx;
	public VehicleVisualsFX vehicleFx;
	public MeshCollider collider;
	public float totalDistance;
	public WaypointProgressTracker waypointProgressTracker;
	public bool cached;

	private float wheelsOkTime;
	private float velocityOkTime;
	private Vector3 lastPos;
	private float lastRefreshTime;
    public Vector3 waypointEnterEuler;
    public bool isRefreshing;
    private bool styleSetted;
    private float wrongWayTimer;
    private bool isWrongWay;
    public bool goingToWrongWay;

    public PlayerComponent(){
	}

	/// <summary>
	/// Copies references, demo and waypoint indices from copy; collider, waypointProgressTracker
	/// and all timers keep their defaults.
	/// </summary>
	public PlayerComponent(PlayerComponent copy){
		vehicle = copy.vehicle;
		vehicleController = copy.vehicleController;
		vehicleAudioController = copy.vehicleAudioController;
		vehicleTireFx = copy.vehicleTireFx;
		vehicleFx = copy.vehicleFx;
		recorder = copy.recorder;
		replayer = copy.replayer;
		spawnpoint = copy.spawnpoint;
		demo = copy.demo;
		currentWaypointInd = copy.currentWaypointInd;
		latestWaypointInd = copy.latestWaypointInd;
	}

	/// <summary>
	/// False when no controller is cached yet.
	/// </summary>
	public bool crashed{
		get {
			return vehicleController != null && vehicleController.crashed;
		}
	}

	/// <summary>
	/// cached is cleared first and set only after the last lookup, so a throw part-way leaves it
	/// false; the technic spec is applied before Init.
	/// </summary>
	public void CacheComponents(){
        cached = false;

        if (m_rigidbody == null) {
            m_rigidbody = self.GetComponent<Rigidbody>();
        }

        if (vehicleController == null) {
			vehicleController = self.GetComponent<VehicleController>();
			vehicleController.SetVehicleSpec(vehicle.currentSpec.technicSpec);
			vehicleController.Init();
		}

		if (vehicleAudioController == null){
			vehicleAudioController = self.GetComponent<VehicleAudioController>();
			vehicleAudioController.Initialize();
		}

		if (vehicleFx == null) {
			vehicleFx = self.GetComponent<VehicleVisualsFX>();
			vehicleFx.Init();
		}

        if (vehicleTireFx == null)
            vehicleTireFx = self.GetComponent<VehicleTireEffects>();

        // Unlike the other lookups, replayer is fetched again on every call.
        replayer = self.GetComponent<ObjectReplayer> ();

		if (recorder == null)
			recorder = self.GetComponent<ObjectRecorder>();
		
		if (collider == null)
			collider = self.GetComponentInChildren<MeshCollider>();

		if (antiRollBar == null)
            antiRollBar = self.GetComponentInChildren<CarAntiRollBar>();

		// Any exception here is swallowed and the tracker may stay null; every later use checks
		// for null.
		try{
			waypointProgressTracker = self.GetComponent<WaypointProgressTracker>();
		} catch {
			
		}

        cached = true;
	}
		
	/// <summary>
	/// lastPos is reset to the spawn point so the next distance sum starts from there.
	/// </summary>
	public void Reposition(){
		m_transform.position = spawnpoint.position;
		m_transform.rotation = spawnpoint.rotation;
		lastPos = m_transform.localPosition;

		if (waypointProgressTracker != null)
			waypointProgressTracker.Refreshed();
	}

	public void ModeSettings(){
		CacheComponents();

		if (waypointProgressTracker != null)
			waypointProgressTracker.enabled = !demo;
		
		BaseModeSettings();
	}

	/// <summary>
	/// Runs once per component: styleSetted is set before any check, so even an early return blocks
	/// later calls. HIGH graphic quality uses the full material and any other quality uses the low
	/// one.
	/// </summary>
	public void SetStyle(VehiclePaintStyle styleType, string currentStyleId) {

        if (styleSetted)
            return;

        styleSetted = true;

        SetVehicleStyle setVehicleStyle = self.GetComponent<SetVehicleStyle>();

        if (setVehicleStyle != null){

            if (styleType == VehiclePaintStyle.Color){

                if (GameManager.Instance == null)
                    return;

                if (vehicle.defaultMaterial == null)
                    return;

                if (vehicle.lowMaterial == null)
                    return;

                // The colour falls back from the requested id to GameManager's free colour for
                // this vehicle, then to the first listed colour; with none at all, an error is
                // logged.
                VehicleColor colorObj = vehicle.FindColor(currentStyleId);

                if (colorObj == null)
                    colorObj = vehicle.FindColor(GameManager.Instance.FindFreeVehicleColor(vehicle.vehicleId));

                if (colorObj == null && vehicle.colors.Length > 0)
                    colorObj = vehicle.colors[0];

                if (colorObj == null) {
                    Custom.LogError(vehicle.vehicleId + " hic renk eklenmemiş");
                    return;
                }
                    

                Material mat = (GameManager.Instance.options.graphicQuality == GraphicQuality.HIGH ? vehicle.defaultMaterial : vehicle.lowMaterial);

                setVehicleStyle.SetColor(colorObj.color, mat, false);
            }
            else{
                
                if (GameManager.Instance == null)
                    return;

                VehicleStyle styleObj = vehicle.FindStyle(currentStyleId);

                if (styleObj == null){
                    Custom.LogError(vehicle.vehicleId + " hic stil eklenmemis");
                    return;
                }

                if (styleObj.mat == null)
                    return;
                
                if (styleObj.lowMat == null)
                    return;


                Material mat = (GameManager.Instance.options.graphicQuality == GraphicQuality.HIGH ? styleObj.mat : styleObj.lowMat);
                setVehicleStyle.SetStyle(mat, false);
            }               
        }
    }

    public void CheckForRefresh()
    {
        // While refresh is disabled nothing below runs, including the distance sum.
        if (!canRefresh)
            return;

        if (gameMode != typeof(Arena) && gameMode != typeof(LicenseMode))
            CheckWrongWay();

        // Fewer than 2 grounded wheels for longer than refreshTimeLimit rights the car. Any frame
        // with 2 or more restarts the window, adds the horizontal distance from lastPos, then
        // moves lastPos to the car.
        if (vehicleController.groundedWheelCount < 2)
        {
            if (Time.time > wheelsOkTime + refreshTimeLimit)
            {
                RightCar();
            }
        }
        else
        {
            wheelsOkTime = Time.time;
            SumDistance();
            lastPos = m_transform.localPosition;
        }

        // Unlike the AI check, the threshold is refreshSpeedLimit squared with no 0.8 factor, and
        // Arena and LicenseMode skip it.
        if (gameMode != typeof(Arena) && gameMode != typeof(LicenseMode) && vehicleController.currentVelocityMagnitude < (refreshSpeedLimit * refreshSpeedLimit) && vehicleController.hasOffroadCollision)
        {
            if (Time.time > velocityOkTime + refreshTimeLimit)
            {
                RightCar();
            }
        }
        else
        {
            velocityOkTime = Time.time;
        }
    }

    /// <summary>
    /// Clears the wrong-way warning, raises OnCarRefresh(false) and puts the collider on
    /// playerRefreshLayer until Update restores it. Arena lifts the car one unit above lastPos,
    /// keeping only its yaw. Other modes use the pose of latestWaypointInd, while the tracker is
    /// set to currentWaypointInd.
    /// </summary>
    private void RightCar()
    {
        isRefreshing = true;

        LevelManager.Instance.WrongWay(false);

        if (Delegates.OnCarRefresh != null)
            Delegates.OnCarRefresh(false);
        
        collider.gameObject.layer = Layers.playerRefreshLayer;
        m_rigidbody.angularVelocity = Vector3.zero;
        m_rigidbody.velocity = Vector3.zero;

        if (gameMode == typeof(Arena))
        {
            m_transform.localPosition = lastPos + Vector3.up;
            m_transform.rotation = Quaternion.Euler(0f, m_transform.eulerAngles.y, 0f);
        }
        else
        {
            Transform waypoint = LevelManager.Instance.GetWaypoint(latestWaypointInd);
            m_transform.position = waypoint.position;
            m_transform.eulerAngles = waypoint.eulerAngles;
        }

        m_rigidbody.velocity = Vector3.zero;
        m_rigidbody.angularVelocity = Vector3.zero;
        vehicleController.Clear();

        wheelsOkTime = Time.time;
        velocityOkTime = Time.time;
        // Update measures from this to end the refresh after one second.
        lastRefreshTime = Time.time;

        if (waypointProgressTracker != null)
            waypointProgressTracker.Set(currentWaypointInd);
    }

    /// <summary>
    /// Wrong way means a speed above 5 (squared magnitude over 25) at more than 120 degrees from
    /// the current waypoint's forward. From 2 seconds the warning shows, and past 2.5 the car is
    /// righted; e.g. 2.6 seconds of reverse driving triggers RightCar. Any frame not going the
    /// wrong way clears the warning and timer.
    /// </summary>
    private void CheckWrongWay()
    {
        float angle = Vector3.Angle(m_rigidbody.velocity, LevelManager.Instance.GetWaypoint(currentWaypointInd).forward);
        isWrongWay = (m_rigidbody.velocity.sqrMagnitude > 25f && angle > 120f);

        if (!isWrongWay)
        {
            goingToWrongWay = false;
            LevelManager.Instance.WrongWay(false);
            wrongWayTimer = 0;
            
        }
        else
        {
            wrongWayTimer += Time.deltaTime;

            if (wrongWayTimer >= 2f)
            {
                goingToWrongWay = true;
                LevelManager.Instance.WrongWay(true);
            }

            if (wrongWayTimer > 2.5f)
            {
                LevelManager.Instance.WrongWay(true);
                goingToWrongWay = false;
                RightCar();
                isWrongWay = false;
                wrongWayTimer = 0;
            }
        }
    }


    /// <summary>
    /// Adds horizontal distance only; lastPos is never updated here.
    /// </summary>
    private void SumDistance(){
		// Height is dropped, so a move from (0,5,0) to (3,0,4) adds 5.
		Vector3 currentPos = new Vector3(m_transform.position.x, 0, m_transform.position.z);
		Vector3 latestPos = new Vector3(lastPos.x, 0, lastPos.z);
		float sqrDistance = (currentPos - latestPos).sqrMagnitude;

		totalDistance += Mathf.Sqrt(sqrDistance); 
	}

	public void Update(bool m_canRefresh){

		canRefresh = m_canRefresh;

		if (waypointProgressTracker != null && waypointProgressTracker.enabled)
			waypointProgressTracker.CustomUpdate();

		// During a refresh the checks are skipped and the tracker is told of the refresh every
		// frame.
		if (!isRefreshing)
			CheckForRefresh();
		else 
			if (waypointProgressTracker != null)
				waypointProgressTracker.Refreshed();
		
		// Runs every frame, so one second after the last RightCar the collider is back on
		// playerLayer and refreshing ends.
		if (Time.time > lastRefreshTime + 1) {
			collider.gameObject.layer = Layers.playerLayer;
			isRefreshing = false;
		}

		BaseUpdate();
	}
}
