using UnityEngine;

/// <summary>
/// The tilt value is floored at 0.2, and the label shows it rounded down to a percent, for example
/// 0.257 shows 25.
/// </summary>
public class TiltSensitivity : MonoBehaviour {
    private UISlider mSlider;
    private UILabel precent;

    private void OnEnable()
    {
        mSlider = GetComponent<UISlider>();
        precent = GetComponentInChildren<UILabel>();

		float m_tiltSens = GameManager.Instance.options.tiltSens;
        
        mSlider.value = m_tiltSens;
        EventDelegate.Add(mSlider.onChange, OnValueChange);
    }

    private void OnValueChange()
    {

        float value = mSlider.value;


		value = Mathf.Max(0.2f, value);
		float f_value = value;
		GameManager.Instance.ChangeTiltSens(f_value);


        precent.text = Custom.ToString(Mathf.Floor(value * 100f));
    }
}
