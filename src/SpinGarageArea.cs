/*
 * Sends drags on this UI area to SpinGarage, suppressing the click that would follow, and reports
 * release as the drag end.
 */
using UnityEngine;

public class SpinGarageArea : MonoBehaviour
{
	public void OnDrag(Vector2 delta)
	{
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		SpinGarage.Instance.ManualRotate(delta);
	}

	private void OnPress(bool pressed)
	{
		if (!pressed)
		{
			SpinGarage.Instance.OnDragEnd();
		}
	}
}
