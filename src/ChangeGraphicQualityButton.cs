/*
 * Previous or next arrow for graphic quality. A click steps the options controller's quality
 * index. CheckButton marks the arrow inactive at the end of the range and greys it out with the
 * disabled color.
 */
using UnityEngine;

public class ChangeGraphicQualityButton : MonoBehaviour
{

    private UIButton m_button;
    private UIButton button
    {

        get
        {
            // Filling the cache also sets normalColor to white. CheckButton reads button before
            // normalColor, so the color is set by the time it is used.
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
           OptionsController.Instance.NextGraphicQuality();
        }
        else
        {
            OptionsController.Instance.PrevGraphicQuality();
        }
    }

    public void CheckButton()
    {
        if (OptionsController.Instance == null) { return; }

        if (buttonAction == ButtonActionType.Next)
        {
            // Next stays active only below the last index. With 3 qualities, it is active at 0 and
            // 1 and inactive at 2.
            isActive = OptionsController.Instance.currentGraphicQuality < OptionsController.Instance.graphQualityCount - 1;
        }
        else
        {
            isActive = OptionsController.Instance.currentGraphicQuality > 0;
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
