/*
 * Plays a scale tween on this button 1.5 seconds after it is enabled. The tween runs only if the
 * player holds any license and the user events list is empty; otherwise the component turns itself
 * off.
 */
using UnityEngine;

public class CareerMapButton : MonoBehaviour {
	ScaleTweener m_tweener;

	ScaleTweener tweener {
		get {
			if(m_tweener == null){
				m_tweener = GetComponent<ScaleTweener>();
			}
			return m_tweener;
		}
	}

	const string animasyon = "Animasyon";

	void OnEnable () {
		// Cancels a pending call first, so toggling the object quickly never queues two.
		CancelInvoke(animasyon);
		Invoke(animasyon, 1.5f);
	}

	void Animasyon () {
		bool hasLicense = GameManager.Instance.HasAnyLicense();

		bool noEventCompleted = GameManager.Instance.userEvents.Count == 0;
		if (hasLicense && noEventCompleted) {
			tweener.Tween(false);
		} else {
			enabled = false;
		}
	}
}
