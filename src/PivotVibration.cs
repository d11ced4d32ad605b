/*
 * The camera pivot's vibration, switched by VehicleCamera: on in the chase view, off in the
 * cockpit, replay and game-over views. Only the on/off state is kept; there is no picture to shake.
 */
using UnityEngine;

public class PivotVibration : MonoBehaviour
{
	public void Enable()
	{
		enabled = true;
	}

	public void Disable()
	{
		enabled = false;
	}
}
