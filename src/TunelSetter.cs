/*
 * Dims a scene light while any child tunnel trigger is occupied and restores it once all are
 * empty. Triggers report stay and exit here, and LateUpdate eases shadow strength and intensity
 * toward the current targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class TunelSetter : MonoBehaviour {
	[SerializeField]
	Light sceneLight;

	[SerializeField]
	float enterStrength;

	/// <summary>
	/// The light's values at enable time; these are what is restored when the tunnel is empty.
	/// </summary>
	float orgStrength;

	[SerializeField]
	float enterIntensity = 0.4f;

	float orgIntensity;

	[SerializeField]
	float smoothness = 2;

	float targetStrength;

	float targetIntensity;

	bool turnLight;

	void OnEnable () {
		orgStrength = sceneLight.shadowStrength;
		orgIntensity = sceneLight.intensity;
		targetStrength = orgStrength;
		targetIntensity = orgIntensity;
	}

	/// <summary>
	/// Triggers currently occupied; each is kept at most once, so repeated stay calls do not stack.
	/// </summary>
	List<GameObject> triggers = new List<GameObject>();

	public void OnExit (GameObject trigger) {
		if(triggers.Contains( trigger)){
			triggers.Remove(trigger);
		}

		// Restores only when the last trigger empties, so overlapping tunnel sections stay dark.
		if(triggers.Count == 0){
			targetStrength = orgStrength;
			targetIntensity = orgIntensity;
		}
	}

	public void OnStay (GameObject trigger) {
		if(!triggers.Contains(trigger)){
			triggers.Add( trigger);
		}
		targetStrength = enterStrength;
		targetIntensity = enterIntensity;
	}

	void LateUpdate () {
		if(!Mathf.Approximately(sceneLight.shadowStrength, targetStrength)){
			sceneLight.shadowStrength = Mathf.MoveTowards( sceneLight.shadowStrength, targetStrength, Time.deltaTime * smoothness);
		}

		if(!Mathf.Approximately(sceneLight.intensity, targetIntensity)){
			sceneLight.intensity = Mathf.MoveTowards( sceneLight.intensity, targetIntensity, Time.deltaTime * smoothness);
		}
	}
}
