/*
 * Shows a percentage while scene build index 1 loads asynchronously, and switches to a wait
 * message near the end. It first keeps the screen awake, turns off vsync and caps the frame rate
 * at 30.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class IntroLoading : MonoBehaviour {
	[SerializeField]
	Text label;

	const string pleaseWait = "Please Wait...";

	IEnumerator Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		QualitySettings.vSyncCount = 0; 
		Application.targetFrameRate = 30;  

		// Highest percentage shown so far, so the label never goes backwards.
		int oran = 0;

		AsyncOperation ao = SceneManager.LoadSceneAsync(1);
		ao.allowSceneActivation = true;
		while(!ao.isDone){
			float progress = Mathf.Clamp01(ao.progress);
			// Rounds up; a progress of 0.423 shows as 43.
			int progressPercent =  Mathf.CeilToInt (progress * 100);
			if (oran < progressPercent) {
				oran = progressPercent;
			}
			label.text = Custom.ToPercent(oran);

			// Unity keeps progress at 0.9 until activation, so the text switches to the wait
			// message once it passes 0.85.
			if(ao.progress > 0.85f){
				label.text = pleaseWait;
			}

			yield return null;
		}
	}
}
