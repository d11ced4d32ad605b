using UnityEngine;

public class QualityManager : MonoBehaviour 
{
	[SerializeField] Light sceneLight;
	[SerializeField] GameObject[] sceneObjects;

	void Start()
	{
		if (GameManager.Instance == null) {
			// Without a GameManager the quality is unknown, so the lights and objects keep their
			// scene setup.
			enabled = false;
			return;
		}

		GraphicQuality gq = GameManager.Instance.options.graphicQuality;

		//setup scene light if found and the light is gonna be different for 
		//different quality, else leave the call to the material
		if (sceneLight != null) {
			// Only HIGH quality casts hard shadows; every other level turns shadows off.
			sceneLight.shadows = gq == GraphicQuality.HIGH ? LightShadows.Hard : LightShadows.None;
		} 

		//active the gameobject for quality - just to disable some useless ones which may be controlled 
		bool val = gq == GraphicQuality.HIGH;
		for (int i = 0; i < sceneObjects.Length; i++) 
		{
			GameObject go = sceneObjects [i];
			go.SetActive (val);
		}
	}
}
