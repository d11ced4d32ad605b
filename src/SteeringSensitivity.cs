/*
 * Binds a slider to the saved steering sensitivity. It writes each change back with a floor of 0.1
 * and shows it as a rounded-up percentage.
 */
using UnityEngine;

public class SteeringSensitivity : MonoBehaviour {
    private UISlider mSlider;
    private UILabel percent;

    private void OnEnable()
    {
        mSlider = GetComponent<UISlider>();
        percent = GetComponentInChildren<UILabel>();

        mSlider.value = GameManager.Instance.options.steeringSens;
        EventDelegate.Add(mSlider.onChange, OnValueChange);
    }

    private void OnValueChange()
    {

        float value = mSlider.value;

        value = Mathf.Max(0.1f, value);
        GameManager.Instance.ChangeSteeringSens(value);

        // Example: 0.123 becomes 12.3 and shows as 13.
        percent.text = Custom.ToString(Mathf.Ceil(value * 100f));
    }
}
