using UnityEngine;
using System.Collections;

public class MaterialSetter : MonoBehaviour 
{
	#region PRIVATE INSTANCE FIELDS
	private bool autoCubemap = false;
	[SerializeField] private Material normal;
	[SerializeField] private Material low;
	MeshRenderer[] cachedMeshes = null;
	Cubemap cubemap = null;
	private const string cubemapVal = "_Cubemap";
	#endregion

	#region Build-in Functions
	IEnumerator Start()
	{
		// Without a GameManager there is no quality setting to read, so the materials are left as
		// they are.
		if (GameManager.Instance == null) {
			yield break;	
		}

		// The short wait gives GameManager options time to be ready before the quality is read.
		yield return Yielders.Get(0.2f);
		SetMaterials ();
	}
	#endregion

	void SetMaterials()
	{
		if (autoCubemap && cubemap == null) {
			cubemap = FindCubemap ();
		}

		//compute all the renderers
		if (cachedMeshes == null) {
			// Includes inactive children, so renderers switched on later get the quality material
			// too.
			cachedMeshes = GetComponentsInChildren<MeshRenderer> (true);
		}
			
		//iterate through all the mesh renderers and set the material 
		for (int i = 0; i < cachedMeshes.Length; i++) {
			MeshRenderer mr = cachedMeshes [i];
			// The current material is passed but ignored; the result depends only on the quality
			// setting.
			Material material = GetMaterial (mr.sharedMaterial);

			//set the material if material is found, else leave the setting
			if (material != null) {
				mr.sharedMaterial = material;
			}

			//auto-set cubemap on material
			if (autoCubemap && cubemap != null) {
				// autoCubemap is never set true in this class, so this branch is skipped.
				material.SetTexture (cubemapVal, cubemap);	
			}
		}
	}

	/// <summary>
	/// HIGH gives the normal material, LOW the low one, anything else null.
	/// </summary>
	Material GetMaterial( Material mat )
	{
		//if its on High: set the default material
		//if Low, return the low material, else no material
		switch (GameManager.Instance.options.graphicQuality) 
		{
		case GraphicQuality.HIGH :
			return normal;
		case GraphicQuality.LOW :
			return low;
		default :
			return null;
		}
	}

	Cubemap FindCubemap()
	{
		//multiple efforts
		//lobby - non-null, null track of game manager
		//stage - null, non-null track of game manager
		//any other - null

		if (MenuManager.Instance != null) {
			return MenuManager.Instance.cubemap;	
		} else if (GameManager.Instance != null && GameManager.Instance.currentTrack != null) {
			return GameManager.Instance.currentTrack.cubemap;
		}

		return null;
	}
}
