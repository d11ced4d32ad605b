/*
 * Copies the race player's position and rotation, and the current checkpoint's position, onto two
 * radar marker transforms every frame, so the minimap follows the race.
 */
using UnityEngine;

public class ArenaRadar : MonoBehaviour {

	[SerializeField]
	private Transform player;

	[SerializeField]
	private Transform checkpoint;

	private void Update(){
		// Does nothing until the level manager exists and both markers are assigned.
		if (LevelManager.Instance != null && player != null && checkpoint != null) {
			player.position = LevelManager.Instance.player.m_transform.position;
			player.rotation = LevelManager.Instance.player.m_transform.rotation;

			checkpoint.position = LevelManager.Instance.checkpointObj.position;
		}
	}
}
