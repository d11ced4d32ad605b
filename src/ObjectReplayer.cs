/*
 * Plays a recorded run back: each CustomUpdate advances the playback time and puts the car at the
 * pose blended between the two snapshots around it, with their velocities and inputs. At the last
 * snapshot it raises ReplayState.PlaybackFinished. While enabled it follows the Paused, Playbacking
 * and Aborted states the level's replay buttons raise. A ghost car may carry only a transform, so
 * the rigidbody and controller are written only when present.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectReplayer : MonoBehaviour
{
	public ReplayData replayData;
	public ReplayState state = ReplayState.Paused;

	private bool started;
	private float playbackTime;
	private int index;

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
		Delegates.OnReplayStateChanged += OnReplayStateChanged;
	}

	void OnDisable()
	{
		Delegates.OnReplayStateChanged -= OnReplayStateChanged;
	}

	/// <summary>
	/// A pause holds a running playback, Playbacking resumes it, and Aborted ends it.
	/// </summary>
	private void OnReplayStateChanged(ReplayState replayState)
	{
		if (replayState == ReplayState.Paused)
		{
			if (state == ReplayState.Playbacking)
				state = ReplayState.Paused;
		}
		else if (replayState == ReplayState.Playbacking)
		{
			if (started && state == ReplayState.Paused)
				state = ReplayState.Playbacking;
		}
		else if (replayState == ReplayState.Aborted)
		{
			Abort();
		}
	}

	public void Prepare(ReplayData data)
	{
		replayData = data;
		Prepare();
	}

	/// <summary>
	/// Rewinds to the first snapshot and waits for StartPlayback.
	/// </summary>
	public void Prepare()
	{
		started = false;
		state = ReplayState.Paused;
		playbackTime = 0f;
		index = 0;
	}

	/// <summary>
	/// Puts the car at the first snapshot, at rest.
	/// </summary>
	public void Reposition()
	{
		Snapshot first = replayData.snapshots[0];
		m_transform.position = first.position;
		m_transform.rotation = first.rotation;
		if (m_rigidbody != null)
		{
			m_rigidbody.velocity = Vector3.zero;
			m_rigidbody.angularVelocity = Vector3.zero;
		}
	}

	public void StartPlayback()
	{
		playbackTime = 0f;
		index = 0;
		started = true;
		state = ReplayState.Playbacking;
	}

	public void Abort()
	{
		started = false;
		state = ReplayState.Aborted;
	}

	/// <summary>
	/// Playback follows scaled time, so pausing the game also holds the replay. A snapshot marked
	/// refreshed is a jump (a car reset): the pose holds until it is reached instead of blending.
	/// </summary>
	public void CustomUpdate()
	{
		if (state != ReplayState.Playbacking)
			return;

		playbackTime += Time.deltaTime;
		List<float> times = replayData.times;
		List<Snapshot> snapshots = replayData.snapshots;
		while (index < times.Count - 1 && times[index + 1] <= playbackTime)
		{
			index++;
		}

		if (index >= times.Count - 1)
		{
			Apply(snapshots[index], snapshots[index], 0f);
			started = false;
			state = ReplayState.PlaybackFinished;
			if (Delegates.OnReplayStateChanged != null)
				Delegates.OnReplayStateChanged(ReplayState.PlaybackFinished);
			return;
		}

		Snapshot next = snapshots[index + 1];
		float t = next.refreshed ? 0f : Mathf.InverseLerp(times[index], times[index + 1], playbackTime);
		Apply(snapshots[index], next, t);
	}

	private void Apply(Snapshot from, Snapshot to, float t)
	{
		m_transform.position = Vector3.Lerp(from.position, to.position, t);
		m_transform.rotation = Quaternion.Lerp(from.rotation, to.rotation, t);
		if (m_rigidbody != null)
		{
			m_rigidbody.velocity = Vector3.Lerp(from.velocity, to.velocity, t);
			m_rigidbody.angularVelocity = Vector3.Lerp(from.angularVelocity, to.angularVelocity, t);
		}
		if (vehicleController != null)
		{
			vehicleController.gasPressed = from.gasPressed;
			vehicleController.footbrakePressed = from.footbrakePressed;
			vehicleController.handbrakePressed = from.handbrakePressed;
			vehicleController.steering = Mathf.Lerp(from.steering, to.steering, t);
		}
	}
}
