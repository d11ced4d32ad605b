/*
 * When the player enters, reports this sign and the index of the next sign to the level manager,
 * then turns itself off.
 */
using UnityEngine;

public class SignTrigger : MonoBehaviour {
	public int ind;

	[SerializeField]
	private SignType sign;

	private void OnTriggerEnter(Collider obj){
		if (!enabled) {
			return;
		}
		if (Layers.isPlayerLayer(obj.gameObject.layer)) {
			int next = ind;
			// Wraps to the first sign; with 5 signs, ind 4 gives next 0.
			next++;
			if(next >= LevelManager.Instance.signs.Length){
				next = 0;
			}
			LevelManager.Instance.OnSignTriggered(sign, next);
			// Being disabled makes later entries return early, so the sign fires once until
			// re-enabled.
			enabled = false;
		}
	}
}
