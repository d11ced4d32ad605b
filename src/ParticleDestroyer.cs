using UnityEngine;

public class ParticleDestroyer : MonoBehaviour 
{
	//the wait time after which the particle system/object should disable itself
	[SerializeField] float waitTime = 1f;

	//cache at function invocation
	private string destroyFunc = "Destroy";

	//wake up
	void OnEnable()
	{
		// Cancels a pending call first so re-enabling restarts the full wait instead of keeping an
		// earlier timer.
		CancelInvoke (destroyFunc);
		Invoke (destroyFunc, waitTime);
	}

	//destroy this gameobject - but lets just disable it for now
	void Destroy()
	{
		// Deactivates instead of destroying so the object can be enabled again and reused.
		gameObject.SetActive (false);
	}

	void OnDisable()
	{
		//clear the cached destroy invocations if any
		CancelInvoke (destroyFunc);
	}
}
