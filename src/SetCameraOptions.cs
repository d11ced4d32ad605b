/*
 * Switches the camera's color-correction and vignette effects in response to option-change events,
 * applying the saved color option on each enable and listening only while enabled.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class SetCameraOptions : MonoBehaviour 
{
	private VignetteAndChromaticAberration m_DOF;
	private VignetteAndChromaticAberration DOF {
		get {
			if (m_DOF == null) {
				m_DOF = GetComponent<VignetteAndChromaticAberration> ();
			}
			return m_DOF;
		}
	}

	private AmplifyColorEffect colorCorrection;

	void OnEnable()
	{
		if (GameManager.Instance != null) {
			OnCameraColorChanged (GameManager.Instance.options.colorFx);
		}

		Delegates.OnCameraBloomChanged += OnCameraBloomChanged;
		Delegates.OnCameraColorChanged += OnCameraColorChanged;
		Delegates.OnCameraDOFChanged += OnCameraDOFChanged;
	}

	void OnDisable()
	{
		try{
			// Mirrors OnEnable so a disabled camera receives no further changes.
			Delegates.OnCameraColorChanged -= OnCameraColorChanged;
			Delegates.OnCameraBloomChanged -= OnCameraBloomChanged;
			Delegates.OnCameraDOFChanged -= OnCameraDOFChanged;
		}catch {}
	}

	void OnCameraBloomChanged(bool val)
	{
	}

	void OnCameraColorChanged(bool val)
	{
		// The lookup runs on first use and repeats while no component is found.
		if(!colorCorrection)
		{
			colorCorrection = GetComponent<AmplifyColorEffect>();
		}
		colorCorrection.enabled = val;
	}

	void OnCameraDOFChanged(bool val)
	{
		if (DOF != null) {
			DOF.enabled = val;
		}
	}
}
