/*
 * Bundles a vehicle object's controller, anti-roll bar, recorder and replayer, and runs them from
 * the caller's frame and physics updates. The demo flag chooses between replaying and recording:
 * BaseUpdate ticks the replayer only in demo and the recorder only outside it. The Prepare and
 * Start methods set demo, so a later BaseModeSettings call enables the replayer and sets the
 * replay play mode. Reset clears demo and race progress.
 */
using UnityEngine;


[System.Serializable]
public class VehicleComponent
{
	public GameObject self;
	public float refreshTimeLimit = 2;
	public float refreshSpeedLimit = 2;
	
	/// <summary>
	/// Read from the game manager on each access, so BaseModeSettings sees the current mode.
	/// </summary>
	public System.Type gameMode {
		get {
			return GameManager.Instance.currentGameMode;
		}
	}

	public Transform m_transform;
	public Rigidbody m_rigidbody;

	public VehicleController vehicleController;
	public CarAntiRollBar antiRollBar;
	public ObjectRecorder recorder;
	public ObjectReplayer replayer;
	public Transform spawnpoint;

	public bool demo;
	public bool canRefresh;

	public float distanceToNextPoint;
	public bool calculatePosition;
	public int currentWaypointInd;
	public int latestWaypointInd;
	public int laps;
	public int rank;

	public void SetRank(int m_rank){ this.rank = m_rank ; }

	public bool exists {
		get {
			return (self != null);
		}
	}

	public void Hide(){
		if (exists) {
			self.SetActive(false);
		}
	}

	public void Show(){
		if (exists) {
			self.SetActive(true);
		}
	}

	/// <summary>
	/// Does nothing when self is null. Disabled recorder or replayer components are skipped.
	/// </summary>
	public void BaseUpdate() {
		if (!exists) {
			return;
		}

		if (demo && replayer != null && replayer.enabled) {
			replayer.CustomUpdate();
		}

		if (!demo && recorder != null && recorder.enabled) {
			recorder.CustomUpdate ();
		}

		if (calculatePosition){
			this.CalculateDistance();
		}
	}

	public void FixedUpdate(){
		if (vehicleController != null) {
			vehicleController.CustomFixedUpdate ();
		}

		// The anti-roll bar runs only in live play, not during replays.
		if (!demo && antiRollBar != null) {
			antiRollBar.CustomFixedUpdate();
		}

	}

	/// <summary>
	/// Measures to the waypoint after the current one, clamped to the last: with 10 waypoints and a
	/// current index of 9, it uses waypoint 9. The stored value is a squared length in the
	/// vehicle's local space, which is fine for comparing but is not a plain distance.
	/// </summary>
	public void CalculateDistance(){
		int ind = currentWaypointInd;
		ind += 1;

		if (ind >= LevelManager.Instance.waypoints.Length) {
			ind = LevelManager.Instance.waypoints.Length - 1;
		}

		Transform next = LevelManager.Instance.waypoints [ind];
		// The waypoint is put at the vehicle's own height before the local-space conversion, so
		// height does not count.
		Vector3 relative = m_transform.InverseTransformPoint(new Vector3 (next.position.x, m_transform.position.y, next.position.z));

		this.distanceToNextPoint = relative.sqrMagnitude;
	}

	public void Reset(){
		demo = false;
		rank = 0;
		currentWaypointInd 	= 0;
		latestWaypointInd 	= 0;
		laps 				= 0;
		calculatePosition 	= false;
		distanceToNextPoint = 0;

		if (vehicleController != null) {
			vehicleController.playMode = VehicleController.PlayMode.Playing;
		}
	}

	public void PrepareReplay(){
		if (recorder != null && replayer != null) {
			demo = true;
			replayer.Prepare(recorder.GetReplayData());
		}
	}

	/// <summary>
	/// Uses the replay stored on the game manager's current license course rather than this
	/// vehicle's own recording.
	/// </summary>
	public void PrepareLicenseReplay(){
		if (replayer != null) {
			demo = true;
			replayer.replayData = GameManager.Instance.currentLicenseCourse.replayData;
			replayer.Prepare();
		}
	}

	public void StartReplay(){
		if (replayer != null) {
			demo = true;
			replayer.StartPlayback();			
		}
	}

	/// <summary>
	/// The game mode sets the recorder first: it is off in Arena and LicenseMode and on elsewhere,
	/// and Arena also turns off the replayer. Demo then overrides this: in demo the recorder is off
	/// and the replayer is on; otherwise the replayer is off. The method throws if
	/// vehicleController, recorder or replayer is null.
	/// </summary>
	public void BaseModeSettings(){
		this.vehicleController.Clear();
		this.vehicleController.Pause(false);

		if (this.gameMode == typeof(Arena)) {
			this.recorder.enabled = false;
			this.replayer.enabled = false;
		}else if (this.gameMode == typeof(LicenseMode)) {
			this.recorder.enabled = false;
		} else {
			this.recorder.enabled = true;
		}

		if (this.demo) {
			this.recorder.enabled = false;
			this.replayer.enabled = true;
			this.vehicleController.playMode = VehicleController.PlayMode.Replaying;
		} else {
			this.replayer.enabled = false;
			this.vehicleController.playMode = VehicleController.PlayMode.Playing;
			this.vehicleController.Pause(false);
		}

	}
}
