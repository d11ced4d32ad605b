/*
 * Holds a car's camera anchor transforms and some body objects. Init fills any unassigned field by
 * searching the car's hierarchy for a fixed child name. When nothing is found it logs a message
 * and leaves the field null.
 */
using UnityEngine;

[System.Serializable]
public class CameraSettings
{
	public Transform frontViewPos;

	public Transform smoothFollowPos;

	public Transform backViewPos;

	public Transform cocpitViewPos;

	public GameObject interior;

	public GameObject kasa;

	public GameObject staticShadow;
	public void Init(Transform m_transform)
	{
		// Unlike the others, a missing FrontViewPos is not logged.
		if (frontViewPos == null)
		{
			frontViewPos = Custom.SearchHierarchyForBone(m_transform, "FrontViewPos");
		}
		if (backViewPos == null)
		{
			backViewPos = Custom.SearchHierarchyForBone(m_transform, "BackViewPos");
			if (backViewPos == null)
			{
				Debug.Log("BackViewPos yok");
			}
		}
		if (smoothFollowPos == null)
		{
			// The smooth-follow camera uses the child named DriverFrontPos.
			smoothFollowPos = Custom.SearchHierarchyForBone(m_transform, "DriverFrontPos");
			if (smoothFollowPos == null)
			{
				Debug.Log("smooth follow pos yok");
			}
		}
		// For Kasa and Shadow the found child's GameObject is stored rather than its Transform.
		if (kasa == null)
        {
            Transform trans = Custom.SearchHierarchyForBone(m_transform, "Kasa");
            if (trans == null)
            {
                Debug.Log("Kasa yok");
            }
            else
            {
                kasa = trans.gameObject;
            }
        }
		if( staticShadow == null )
        {
            Transform trans = Custom.SearchHierarchyForBone(m_transform, "Shadow");
            if (trans == null)
            {
                Debug.Log("shadow yok");
            }
            else
            {
                staticShadow = trans.gameObject;
            }
        }
	}
}
