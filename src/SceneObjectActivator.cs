/*
 * On enable, activates each listed object only when the active scene's name exactly equals its
 * entry's sceneName, and deactivates the rest.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneObjectActivator : MonoBehaviour {
	[System.Serializable]
	class SceneObj {
		public string sceneName;
		public GameObject obj;
	}

	[SerializeField] SceneObj[] objects;

	void OnEnable () {
		for (int i = 0; i < objects.Length; i++) {
			objects [i].obj.SetActive (SceneManager.GetActiveScene ().name == objects [i].sceneName);
		}
	}
}
