/*
 * Forwards every collider's stay and exit events, not just the player's, to the nearest
 * TunelSetter on its parents, identifying itself as the trigger.
 */
using UnityEngine;

public class TunelTrigger : MonoBehaviour {
	TunelSetter m_setter;
	TunelSetter setter {
		get {
			if(m_setter == null){
				m_setter = GetComponentInParent<TunelSetter>();
			}
			return m_setter;
		}
	}

	void OnTriggerExit (Collider col) {
		setter.OnExit( this.gameObject);
	}

	void OnTriggerStay (Collider col) {
		setter.OnStay( this.gameObject);
	}
}
