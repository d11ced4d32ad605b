using UnityEngine;

/// <summary>
/// The steering value is floored at 0.1 before being saved, and the label shows it rounded up to a
/// percent, for example 0.123 shows 13.
/// </summary>
public class SteeringSensitivity : MonoBehaviour {
    private UISlider mSlider;
    private UILabel precent;

    private void OnEnable()
    {
        mSlider = GetComponent<UISlider>();
        precent = GetComponentInChildren<UILabel>();

        float m_steeringSens = GameManager.Instance.options.steeringSens;

        mSlider.value = m_steeringSens;
        // Added on every enable with no Remove call in this class.
        EventDelegate.Add(mSlider.onChange, OnValueChange);
    }

    private void OnValueChange()
    {

        float value = mSlider.value;

        value = Mathf.Max(0.1f, value);
        float f_value = value;
        GameManager.Instance.ChangeSteeringSens(f_value);

        precent.text = Custom.ToString(Mathf.Ceil(value * 100f));
    }
}
