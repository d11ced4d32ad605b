/// <summary>
/// Holds input names for the stick axes, D-pad, face buttons, bumpers and triggers, and for
/// throttle, steering and handbrake, which reuse Unity's default Vertical, Horizontal and Jump
/// names. The fields are static but neither const nor readonly, so any code may reassign them.
/// </summary>
public static class InputNames
{

    public static string leftStickY = "Y Axis";
    public static string leftStickX = "X Axis";
    public static string DPAD_Left = "D-Pad Left";
    public static string DPAD_Right = "D-Pad Right";
    public static string DPAD_Down = "D-Pad Down";
    public static string DPAD_Up = "D-Pad Up";
    public static string aButton = "Button A";
    public static string bButton = "Button B";
    public static string xButton = "Button X";
    public static string yButton = "Button Y";
    public static string leftBumper = "Left Bumper";
    public static string rightBumper = "Right Bumper";
    public static string leftTrigger = "Left Trigger";
    public static string rightTrigger = "Right Trigger";
    public static string throttleInput = "Vertical";
    public static string steerInput = "Horizontal";
    public static string handbrakeInput = "Jump";

}
