/*
 * Previous or next arrow for screen resolution. A click steps the options controller's resolution
 * index. CheckButton deactivates and greys the arrow once the index reaches that end of the range.
 */
using UnityEngine;

public class ChangeResolutionButton : MonoBehaviour
{

    private UIButton m_button;
    private UIButton button
    {

        get
        {
            // Filling the cache sets normalColor to white. The button getter runs before
            // normalColor is read in CheckButton, so white is in place when restored.
            if (m_button == null)
            {
                m_button = GetComponent<UIButton>();
                normalColor = Color.white;
            }
            return m_button;
        }
    }
   
    [SerializeField]
    private ButtonActionType buttonAction;

    private Color normalColor;

    public bool isActive = true;
    enum ButtonActionType
    {
        Prev, Next
    }

    private void OnEnable()
    {
        CheckButton();
    }

    private void OnClick()
    {
        if (!isActive) { return; }

        if (buttonAction == ButtonActionType.Next)
        {
           OptionsController.Instance.NextResolution();
        }
        else
        {
            OptionsController.Instance.PrevResolution();
        }
    }

    public void CheckButton()
    {
        if (OptionsController.Instance == null) { return; }

        if (buttonAction == ButtonActionType.Next)
        {
            isActive = OptionsController.Instance.currentResolution < OptionsController.Instance.resolutionCount - 1;
        }
        else
        {
            // Prev is active only above index 0. At index 0, clicks return early and the arrow
            // shows the disabled color.
            isActive = OptionsController.Instance.currentResolution > 0;
        }

        if (isActive)
        {
            button.defaultColor = normalColor;
            button.ResetDefaultColor();

        }
        else
        {
            button.defaultColor = button.disabledColor;
        }
    }
}
