/*
 * Keeps a slider bound to the saved volume. Enabling subscribes and sets the value, and disabling
 * unsubscribes. Each change goes to the volume delegate and a whole-percent label.
 */
using UnityEngine;

public class VolumeSlider : MonoBehaviour {
    private UILabel m_label;
    private UILabel label
    {
        get
        {
            if (m_label == null)
            {
                m_label = GetComponentInChildren<UILabel>();
            }
            return m_label;
        }
    }
    private UISlider m_slider;
    private UISlider mSlider
    {
        get
        {
            if (m_slider == null)
            {
                m_slider = GetComponent<UISlider>();
            }
            return m_slider;
        }
    }
   

    void OnEnable()
    {
        EventDelegate.Add(mSlider.onChange, OnValueChange);
        mSlider.value = GameManager.Instance.options.volume;
    }

    void OnDisable()
    {
        // Unsubscribing here keeps repeated enables from adding the handler twice.
        EventDelegate.Remove(mSlider.onChange, OnValueChange);
    }

    private void OnValueChange()
    { 
        float value = mSlider.value;
  
        Delegates.OnVolumeChanged(value);
        // Example: 0.456 becomes 45.6 and shows as 45.
        label.text = Custom.ToString(Mathf.Floor(value *100f));
    }
}
