/*
 * Reports a vehicle passing this waypoint, together with the previous waypoint's index, to the
 * level manager. On exit it clears the wrong-way warning if the vehicle leaving is the player.
 */
using UnityEngine;

public class WaypointTrigger : MonoBehaviour {
	[SerializeField]
	bool isActive = true;

	public int index;
	private int prevInd;
	Transform player;
	/// <summary>
	/// The last vehicle that entered; a later AI entry overwrites it.
	/// </summary>
	VehicleController vehicle;

	private void OnTriggerEnter(Collider col){
		if (!isActive) {
			return;
		}

		int enteredLayer = col.gameObject.layer;
		if (!Layers.isPlayerLayer(enteredLayer) && !Layers.isAILayer(enteredLayer)) {
			return;
		}

		if (LevelManager.Instance == null) {
			return;
		}

		vehicle = col.gameObject.GetComponentInParent<VehicleController>();
		if (vehicle == null) {
			return;
		}

		if (index == 0) {
			// The first waypoint's previous one wraps to the last waypoint.
			prevInd = LevelManager.Instance.waypoints.Length - 1;
		} else {
			prevInd = index - 1;
		}

		LevelManager.Instance.OnWaypointTriggered(index, prevInd, ref vehicle);
	}

	private void OnTriggerExit(Collider col){
		if (!isActive) {
			return;
		}

		VehicleController leaving = col.GetComponentInParent<VehicleController>();
		if (leaving != null && leaving.isPlayer) {
			LevelManager.Instance.WrongWay(false);
		}
	}
}
