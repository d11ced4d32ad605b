/*
 * Finds the surface entry for a collider's PhysicMaterial by linear search. It returns the first
 * match, so with duplicates the earlier entry wins; when nothing matches it returns null.
 */
using UnityEngine;

public class GroundMaterialManager : MonoBehaviour
{
	public GroundMaterial[] groundMaterials = new GroundMaterial[0];

    public GroundMaterial GetGroundMaterial(PhysicMaterial physicMaterial)
    {
        
       for (int i = 0, count = groundMaterials.Length; i < count; i++) {

            if (groundMaterials[i].physicMaterial == physicMaterial) {
                    return groundMaterials[i];
                }
        }
        // A null argument matches an entry that has no material assigned.
        return null;
    }




}
