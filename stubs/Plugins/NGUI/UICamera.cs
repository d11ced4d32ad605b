// Stand-in of NGUI (UICamera): the current touch and control scheme that event handlers read. The start
// plays the event system's part: it sets currentTouch for the press / drag / click it delivers, and sends
// no OnClick after a press whose handler set clickNotification to None.
using UnityEngine;

public partial class UICamera : MonoBehaviour
{
	public enum ControlScheme
	{
		Mouse,
		Touch,
		Controller
	}

	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta
	}

	public partial class MouseOrTouch
	{
		public Vector2 totalDelta;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static ControlScheme currentScheme = ControlScheme.Touch;
}
