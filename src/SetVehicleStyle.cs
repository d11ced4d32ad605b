/*
 * Applies a paint or decal material to a car model. Init finds the child named kasa, records its
 * material, and collects every child renderer sharing that material. SetStyle and SetColor swap
 * the material, and SetObj reassigns it to all those renderers. The reflection cubemap comes from
 * the menu when one exists, otherwise from the current track.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetVehicleStyle : MonoBehaviour
{
	private Material sharedMat;

	private List<MeshRenderer> sharedMeshes = new List<MeshRenderer>();

	private MeshRenderer glassMesh;

	private const string glassStr = "glass";

	private const string kasa = "kasa";

	public void Init()
	{
		init = true;
		var mainVehicle = this.transform;
		Transform bone = Custom.SearchHierarchyForBone(mainVehicle, kasa);

        // Without a kasa child, Init returns with init already true and no renderers collected.
        // Later calls then only set the cubemap on the new material.
        if ( bone == null )
        {
            return;
        }
		sharedMat = bone.GetComponent<MeshRenderer>().sharedMaterial;

        MeshRenderer[] childMeshes = GetComponentsInChildren<MeshRenderer>();
		// Renderers are collected only while the list is empty, so a repeated Init adds no
		// duplicates.
		if (sharedMeshes == null || sharedMeshes.Count == 0)
		{
			foreach (MeshRenderer x in childMeshes)
			{
				// Matching is by material reference, so renderers with a different material keep
				// theirs.
				if (x.sharedMaterial == sharedMat)
				{
					sharedMeshes.Add(x);
				}
			}
		}
        Transform glassBone = Custom.SearchHierarchyForBone(mainVehicle, glassStr);
		if (glassBone != null)
		{
			glassMesh = glassBone.GetComponent<MeshRenderer>();
		}
		SetObj();
	}

	private void SetObj()
	{
        var cub = FindCubemap();
		if (sharedMat != null && cub != null)
		{
			// The cubemap is written into the shared material asset, so every renderer using that
			// material sees it.
			sharedMat.SetTexture(cubemapVal, cub);
        }
        if (cub != null && glassMesh != null)
		{
			glassMesh.sharedMaterial.SetTexture(cubemapVal, cub);
		}
		for (int i = 0; i < sharedMeshes.Count; i++)
		{
			sharedMeshes[i].sharedMaterial = sharedMat;
        }
    }

    private Cubemap FindCubemap()
    {
        // The menu's cubemap takes precedence over the track's.
        if (MenuManager.Instance != null)
        {
            return MenuManager.Instance.cubemap;
        }
        if (GameManager.Instance != null && GameManager.Instance.currentTrack != null)
        {
            return GameManager.Instance.currentTrack.cubemap;
        }
        return null;
    }
    private bool init;

	public void SetStyle(Material mat, bool editMode = false)
	{
		if (!init)
		{
			Init();
		}
		sharedMat = mat;
		SetObj();
	}

	private const string cubemapVal = "_Cubemap";

	private const string colorVal = "_Color";

	public void SetColor(Color color, Material colorMat, bool editMode = false)
	{
		if (!init)
		{
			Init();
		}
		sharedMat = colorMat;
		// The colour is written into colorMat itself, changing it for every renderer that uses it.
		sharedMat.SetColor(colorVal, color);
		SetObj();
	}
}
