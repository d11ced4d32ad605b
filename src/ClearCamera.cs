/*
 * Before each render, clears depth and color to the camera's background color.
 */
using UnityEngine;

public class ClearCamera : MonoBehaviour
{
	private Camera m_cam; //cache camera for updating color
	private Camera cam {
		get {
			if (m_cam == null) {
				m_cam = GetComponent<Camera> ();
			}
			return m_cam;
		}
	}

	void OnPreRender() {
		GL.Clear (true, true, cam.backgroundColor);   
	}
}
