/*
 * Shows a smoothed frame time, the frame rate, the quality option, the screen and window sizes and
 * the GPU name on the attached UILabel, updated each frame.
 */
using UnityEngine;

public class DebugFPS : MonoBehaviour {

		UILabel m_label;
		UILabel label {
				get {
						if (m_label == null) {
								m_label = GetComponent<UILabel> ();
						}
						return m_label;
				}
		}

		float deltaTime = 0.0f;

		void Update () {
				// This is a moving average that moves 10% toward the newest frame, e.g. 0.020 with
				// a frame of 0.010 becomes 0.019.
				deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
				float msec = deltaTime * 1000.0f;
				float fps = 1.0f / deltaTime;
				string text = string.Format("{0:0.0} ms ({1:0.} fps\nKALiTE: {2}\nEKRAN COZUNURLUK: {3}x{4}\nEKRAN BOYUT: {5}x{6})\nGRAFiK KARTI: {7}", msec, fps, GameManager.Instance.options.resolution, Screen.currentResolution.width, Screen.currentResolution.height, Screen.width, Screen.height, SystemInfo.graphicsDeviceName);
				label.text = text;
		}
}
