/*
 * Turns a menu control into a button picker: a click makes it wait for the next gamepad button or
 * stick movement, and then it shows that input's name on its label. OnClick arms the wait, Update
 * polls once per frame while waiting, and OnHover(false) cancels the wait and restores the last
 * name. The fields clicked and isWaiting gate each other, so a click only counts again after the
 * pointer has left. The picked name is kept in inputName and is only used to refill the label.
 */
using UnityEngine;
using UnityEngine.UI;


public class GamepadButtonSetup : MonoBehaviour
{
    private ControlButtonType button;
    private UILabel m_label;


    /// <summary>
    /// Found lazily on first use with GetComponentInChildren, which also searches this object
    /// itself; later reads reuse the cached reference.
    /// </summary>
    private UILabel label
    {
        get
        {
            if (m_label == null) {
                m_label = GetComponentInChildren<UILabel> ();
            }
            return m_label;
        }
    }
    /// <summary>
    /// True from an accepted click until an input is caught or the pointer leaves; Update does
    /// nothing while it is false.
    /// </summary>
    public bool isWaiting = false;
    /// <summary>
    /// Set by a click and cleared only on hover-out, so a second click while the pointer stays over
    /// the control cannot re-arm it.
    /// </summary>
    private bool clicked;

    /// <summary>
    /// Shown after hover-out when nothing has been picked yet; ToInputName leaves it unchanged
    /// because it contains no "Joystick".
    /// </summary>
    private string inputName = "Buton 1";

    private void OnEnable()
    {
    }



    /// <summary>
    /// NGUI sends OnClick to the object; the click is ignored while an earlier one is still pending
    /// or waiting.
    /// </summary>
    private void OnClick()
    {
        if (clicked)
        {
            return;
        }

        if (isWaiting)
        {
            return;
        }

        clicked = true;
        label.text = "Waiting";
        isWaiting = true;
    }

    /// <summary>
    /// Leaving the control drops any pending wait, so an armed picker that loses hover shows the
    /// previous name again.
    /// </summary>
    private void OnHover(bool isHovered)
    {
        if (!isHovered)
        {
            clicked = false;
            label.text = ToInputName(inputName);
            isWaiting = false;
        }
    }

    /// <summary>
    /// The else-if chain means only the first match in a frame wins: lower button numbers beat
    /// higher ones, and any button beats the axes.
    /// </summary>
    private void Update()
    {
        if (!isWaiting)
        {
            return;
        }


        // KeyCode.JoystickButtonN fires for button N on any connected joystick; for example
        // JoystickButton3 gives "JoystickButton3", shown as "Button3".
        if (Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            inputName = KeyCode.JoystickButton0.ToString();
            label.text = ToInputName(inputName);
            isWaiting = false;
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton1))
        {
            inputName = KeyCode.JoystickButton1.ToString();
            label.text = ToInputName(inputName);
            isWaiting = false;
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton2))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton2.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton3))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton3.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton4))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton4.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton5))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton5.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton6))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton6.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton7))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton7.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton8))
        {
            Debug.Log("BUTON 8 basildi");
            isWaiting = false;
            inputName = KeyCode.JoystickButton8.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton9))
        {
            Debug.Log("BUTON 9 basildi");
            isWaiting = false;
            inputName = KeyCode.JoystickButton9.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton10))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton10.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton11))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton11.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton12))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton12.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton13))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton13.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton14))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton14.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton15))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton15.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton16))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton16.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton17))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton17.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton18))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton18.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton19))
        {
            isWaiting = false;
            inputName = KeyCode.JoystickButton19.ToString();
            label.text = ToInputName(inputName);
        }
        else if (Mathf.Abs(Input.GetAxis(InputNames.throttleInput)) > 0)
        {
            // Reached only when no button went down this frame; any nonzero throttle or steer
            // reading counts, and the stick name is shown as stored, without ToInputName.
            isWaiting = false;
            inputName = InputNames.leftStickY;
            label.text = inputName;
        }
        else if (Mathf.Abs(Input.GetAxis(InputNames.steerInput)) > 0)
        {
            isWaiting = false;
            inputName = InputNames.leftStickX;
            label.text = inputName;
        }
    }

    /// <summary>
    /// Removes every "Joystick" in the string, so "JoystickButton12" becomes "Button12"; other text
    /// passes through unchanged.
    /// </summary>
    private string ToInputName(string input)
    {
        return input.Replace("Joystick", string.Empty);
    }
}
