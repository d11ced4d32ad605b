/*
 * Records a car's run as Snapshot/time pairs: its pose and velocities and the controller's inputs,
 * once per CustomUpdate while recording, with the time counted from the start of the recording.
 * GetReplayData hands the lists to an ObjectReplayer; a new recording starts new lists, so data
 * already handed out is kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectRecorder : MonoBehaviour
{
	public bool isRecording;
	public List<float> times = new List<float>();
	private List<Snapshot> snapshots = new List<Snapshot>();

	private float startTime;
	private bool refreshed;

	private Transform m_transform;
	private Rigidbody m_rigidbody;
	private VehicleController vehicleController;

	void Awake()
	{
		m_transform = transform;
		m_rigidbody = GetComponent<Rigidbody>();
		vehicleController = GetComponent<VehicleController>();
	}

	void OnEnable()
	{
		Delegates.OnCarRefresh += OnCarRefresh;
	}

	void OnDisable()
	{
		Delegates.OnCarRefresh -= OnCarRefresh;
	}

	/// <summary>
	/// Only the player's reset raises OnCarRefresh, so only the player's recording marks the next
	/// snapshot as a jump that playback must not blend across.
	/// </summary>
	private void OnCarRefresh(bool newRun)
	{
		if (vehicleController.isPlayer)
			refreshed = true;
	}

	/// <summary>
	/// The first snapshot is taken at once, at time 0.
	/// </summary>
	public void StartNewRecording()
	{
		snapshots = new List<Snapshot>();
		times = new List<float>();
		startTime = Time.time;
		refreshed = false;
		isRecording = true;
		Record();
	}

	public void Stop()
	{
		isRecording = false;
	}

	public void StopAndClear()
	{
		isRecording = false;
		snapshots = new List<Snapshot>();
		times = new List<float>();
	}

	public void CustomUpdate()
	{
		if (!isRecording)
			return;
		Record();
	}

	public ReplayData GetReplayData()
	{
		return new ReplayData(snapshots, times);
	}

	private void Record()
	{
		Snapshot snapshot = new Snapshot();
		snapshot.position = m_transform.position;
		snapshot.rotation = m_transform.rotation;
		snapshot.velocity = m_rigidbody.velocity;
		snapshot.angularVelocity = m_rigidbody.angularVelocity;
		snapshot.refreshed = refreshed;
		snapshot.gasPressed = vehicleController.gasPressed;
		snapshot.footbrakePressed = vehicleController.footbrakePressed;
		snapshot.handbrakePressed = vehicleController.handbrakePressed;
		snapshot.steering = vehicleController.steering;
		snapshots.Add(snapshot);
		times.Add(Time.time - startTime);
		refreshed = false;
	}
}
