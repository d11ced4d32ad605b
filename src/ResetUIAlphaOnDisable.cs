/*
 * Sets the object's UIWidget alpha to 0 whenever this component is disabled, so the object
 * reappears transparent. It does nothing when there is no UIWidget.
 */
using UnityEngine;

public class ResetUIAlphaOnDisable : MonoBehaviour {
    private UIWidget m_widget;

    private UIWidget widget
    {
        get
        {
            if (m_widget == null)
            {
                m_widget = GetComponent<UIWidget>();
            }
            return m_widget;
        }
    }

    void OnDisable () {
        if (widget != null)
            widget.alpha = 0;
    }
}
