/*
 * Binds a slider to the saved tilt sensitivity. It writes each change back with a floor of 0.2 and
 * shows a rounded-down percentage.
 */
using UnityEngine;

public class TiltSensitivity : MonoBehaviour {
    private UISlider mSlider;
    private UILabel percent;

    private void OnEnable()
    {
        mSlider = GetComponent<UISlider>();
        percent = GetComponentInChildren<UILabel>();

        mSlider.value = GameManager.Instance.options.tiltSens;
        EventDelegate.Add(mSlider.onChange, OnValueChange);
    }

    private void OnValueChange()
    {

        float value = mSlider.value;


		value = Mathf.Max(0.2f, value);
		GameManager.Instance.ChangeTiltSens(value);


        // Example: a slider at 0.1 is raised to 0.2 and shows 20.
        percent.text = Custom.ToString(Mathf.Floor(value * 100f));
    }
}
