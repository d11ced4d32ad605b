/*
 * In a license brake mission, tells PingPongBrake listeners that braking has started when a
 * non-demo vehicle enters; the finish trigger later sends false.
 */
using UnityEngine;

public class BrakeTrigger : MonoBehaviour {

	private void OnTriggerEnter(Collider col){
		if (GameManager.Instance.isLicenseMode) {
			if (GameManager.Instance.currentLicenseCourse.missionType == LicenseMissionType.Brake) {
				if (LevelManager.Instance.player.demo) {
					return;
				}
				// Colliders sit on child objects such as wheels, so the vehicle is looked up on
				// the parents.
				VehicleController player = col.gameObject.GetComponentInParent<VehicleController>();
				if (player == null) {
					return;
				}
				if(Delegates.PingPongBrake != null){
					Delegates.PingPongBrake(true);
				}
			}
		}
	}
}
