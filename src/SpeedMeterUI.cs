/*
 * Draws the vehicle's speedometer: a label with the visual speed and a fill gauge between
 * minFillValue and maxFillValue that shows progress through the current gear. Start waits until
 * the vehicle's specs are set, then measures the time span of each gear. Update maps the current
 * curve speed into that span while the level is Started or in Timeout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpeedMeterUI : MonoBehaviour {
	VehicleController target = null;

	[SerializeField] UISprite filledSprite = null;
	[SerializeField] UILabel speedLabel = null;

	UIWidget panel = null;

	List<float> vektorUzunluklari = new List<float>();

	float fillValue = 0f;
	float prevFillValue = 0f;

	[SerializeField] private float fillSpeed = 6.0f;
	[SerializeField] private float minFillValue = 0.1f;
	[SerializeField] private float maxFillValue = 0.75f;

	float gostergeUzunluk;
	
	IEnumerator Start () {
		target = LevelManager.Instance.vehicleController;
		panel = GetComponent<UIWidget> ();

		speedLabel.text = string.Format ("{0}", 0);
		filledSprite.fillAmount = 0f;

		// This is the usable gauge span; with the defaults it is 0.75 - 0.1 = 0.65.
		gostergeUzunluk = maxFillValue - minFillValue;

		while (true) {
			if (target.specsSetted) {
				// N gear frames give N - 1 spans, one for each pair of consecutive frames.
				for (int i = 0; i < target.gearFrames.Length; i++) {
					if (i == target.gearFrames.Length - 1) { break; }
					float uzunluk = target.gearFrames[i+1].time - target.gearFrames[i].time;
					vektorUzunluklari.Add (uzunluk);
				}
				break;
			}

			yield return null;
		}
	}
		
	void Update () {
		if (!(LevelManager.Instance.levelState.Equals (LevelState.Started) || LevelManager.Instance.levelState.Equals (LevelState.Timeout))) {
			if (panel != null) {
				panel.alpha = 0;
			}
			return;
		}

		if (!this.enabled || target == null) {
			this.enabled = false;
			return;
		}

		float speed = target.visualSpeed;

		speedLabel.text = string.Format ("{0}", speed);

		if (panel != null) {
			if (speed > 0) {
				panel.alpha = Mathf.Lerp (panel.alpha, 1, Time.deltaTime * 10);
			} else {
				panel.alpha = Mathf.Lerp (panel.alpha, 0, Time.deltaTime * 10);
			}
		}

		// Example with frame times 0, 20 and 50: in gear 1 at curveSpeed 35, t = (35 - 20) / 30 =
		// 0.5, so fill = 0.1 + 0.65 * 0.5 = 0.425. The top gear keeps the last computed value.
		if (target.gearNum > -1 && target.gearNum < target.gearCount - 1) {
			float speedT = target.curveSpeed - target.gearFrames [target.gearNum].time;
			float t = speedT / vektorUzunluklari [target.gearNum];
			fillValue = (gostergeUzunluk * t);
			fillValue += minFillValue;
		}

		if (target.gearNum == -1) {
			fillValue = minFillValue;
		}

		fillValue = Mathf.Clamp (fillValue, minFillValue, maxFillValue);

		// Eases toward the target at a rate set by fillSpeed instead of jumping.
		filledSprite.fillAmount = Mathf.Lerp (filledSprite.fillAmount, fillValue, Time.deltaTime * fillSpeed);
	}
}
