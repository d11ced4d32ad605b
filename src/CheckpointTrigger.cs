/*
 * Reports any collider entering this trigger to the level manager as a checkpoint pass.
 */
using UnityEngine;

public class CheckpointTrigger : MonoBehaviour {
	public void OnTriggerEnter ()
	{
		LevelManager.Instance.OnCheckpointTriggered();
	}
}
