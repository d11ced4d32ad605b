/*
 * Handles the finish line in two modes. In a license brake mission it counts wheel colliders
 * inside the zone, reports that count while they stay and fails the license when one leaves.
 * Otherwise any vehicle entering is reported to the level manager as finishing, flagged as the
 * player or not.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour {
	/// <summary>
	/// Number of wheel colliders currently counted inside the zone; zeroed on enable, on demo runs
	/// and when a wheel exits.
	/// </summary>
	[SerializeField]
	private int wheels;

	private void OnEnable(){
		wheels = 0;
	}

	private void OnTriggerEnter(Collider col){

		if (GameManager.Instance.isLicenseMode) {
			if(GameManager.Instance.currentLicenseCourse.missionType == LicenseMissionType.Brake){
				// Any exception from PingPongBrake listeners is swallowed, so wheel counting still
				// runs.
				try{
					if(Delegates.PingPongBrake != null){
						Delegates.PingPongBrake(false);
					}
				} catch {}

				if(LevelManager.Instance.player.demo){
					wheels = 0;
					return;
				}
				if(col.gameObject.layer == Layers.wheel){
					wheels++;
				}
				// Brake missions never reach the finish report below.
				return;
			}
		}
		VehicleController player = col.gameObject.GetComponentInParent<VehicleController>();
		if(player == null){
			return;
		}
		LevelManager.Instance.OnFinishTriggered(player.isPlayer, player.gameObject);
	}

	private void OnTriggerStay(Collider col){
		if (GameManager.Instance.isLicenseMode) {
			if(GameManager.Instance.currentLicenseCourse.missionType == LicenseMissionType.Brake){
				if(LevelManager.Instance.player.demo){
					wheels = 0;
					return;
				}
				if(col.gameObject.layer == Layers.wheel){
					// Sent on every physics step while a wheel stays inside; for example, with
					// four wheels entered the level manager receives 4.
					LevelManager.Instance.CheckBrakingState(wheels);
				}
			}
		}
	}

	private void OnTriggerExit(Collider col){
		if (GameManager.Instance.isLicenseMode) {
			if (GameManager.Instance.currentLicenseCourse.missionType == LicenseMissionType.Brake) {
				if(LevelManager.Instance.player.demo){
					wheels = 0;
					return;
				}
				if(col.gameObject.layer == Layers.wheel){
					// Any single wheel leaving resets the count and fails the license.
					wheels = 0;
					LevelManager.Instance.OnLicenseFailed();
				}
			}
		}
	}
}
