/*
 * Loads a named scene additively on start, holding activation until progress passes 0.85.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadAdditive : MonoBehaviour 
{
	[SerializeField]
	private string scene;

	IEnumerator Start()
	{
		AsyncOperation ao = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
		ao.allowSceneActivation = false;

		while (!ao.isDone)
		{
			// Held loads stop at 0.9 progress, so this threshold must stay below it.
			if (ao.progress > 0.85f)
			{
				ao.allowSceneActivation = true;
			}
			yield return null;
		}

		yield return null;
	}
}
