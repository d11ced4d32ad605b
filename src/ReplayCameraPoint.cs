/*
 * A fixed camera position for replays, placed under the ReplayPositionsParent object. LevelManager
 * enables one point at a time; when the replayed player car enters the enabled point's trigger,
 * the point reports it so the camera cuts to the next one. The camera reads the position and the
 * zoom, shake, fovDamp and lookAtPlayer settings.
 */
using UnityEngine;

public class ReplayCameraPoint : MonoBehaviour
{
	public bool zoom;
	public bool shake;
	public float fovDamp = 2f;
	public bool lookAtPlayer = true;

	public Vector3 position
	{
		get
		{
			return transform.position;
		}
	}

	/// <summary>
	/// Trigger messages reach disabled components too, so only the enabled (current) point reports.
	/// </summary>
	private void OnTriggerEnter(Collider col)
	{
		if (!enabled)
			return;
		if (!Layers.isPlayerLayer(col.gameObject.layer))
			return;
		LevelManager.Instance.OnReplayTrigger();
	}
}
