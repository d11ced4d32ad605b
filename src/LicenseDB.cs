/*
 * Builds license lookups from license assets and copies a user's saved completion state into them.
 * Init rebuilds licenses and licensesByClass from licenseObjs and clears completion on every
 * license and course. SetCompleted then copies a UserLicense's flags into the matching licenses.
 * FindLicense and GetLicenseCourseCount read the by-class map and return null or 0 for a class
 * that is not present.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LicenseDB", menuName = "License Database", order = 6)]
public class LicenseDB : ScriptableObject
{
    public List<LicenseObj> licenseObjs = new List<LicenseObj>();
    public List<License> licenses = new List<License>();

    public Dictionary<VehicleClass, License> licensesByClass = new Dictionary<VehicleClass, License>();

	public void Init()
    {
        // Both collections are recreated here, so repeated Init calls do not accumulate entries.
        licensesByClass = new Dictionary<VehicleClass, License>();
        licenses = new List<License>();
        for (int x = 0; x < licenseObjs.Count; x++)
        {
            LicenseObj _licenseObj = licenseObjs[x];
            _licenseObj.license.completed = false;
            for (int y = 0; y < _licenseObj.license.courses.Count; y++)
            {
                _licenseObj.license.courses[y].completed = false;
            }
            licenses.Add(_licenseObj.license);
            _licenseObj.license.completed = false;

            // Only the first license for each vehicle class goes into the map. Later licenses with
            // the same class are kept in the list only.
            if (!licensesByClass.ContainsKey(_licenseObj.license.vehicleClass))
            {
                licensesByClass.Add(_licenseObj.license.vehicleClass, _licenseObj.license);
            }
        }
    }

    public int LicenseCount
    {
        get { return licenses.Count; }
    }

    public int GetLicenseCourseCount(VehicleClass m_vehicleClass)
    {
        if (licensesByClass.ContainsKey(m_vehicleClass))
        {
            return licensesByClass[m_vehicleClass].courses.Count;
        }
        return 0;
    }
    
    /// <summary>
    /// Every list entry whose class matches is updated. Course completion is looked up by each
    /// course's own index value, not by its position.
    /// </summary>
    public void SetCompleted(UserLicense userLicense)
    {
        for (int x = 0; x < licenses.Count; x++)
        {
            if (licenses[x].vehicleClass == userLicense.vehicleClass)
            {
                licenses[x].completed = userLicense.completed;

                if (licensesByClass.ContainsKey(userLicense.vehicleClass))
                {
                    licensesByClass[userLicense.vehicleClass].completed = userLicense.completed;
                }

                for (int y = 0; y < licenses[x].courses.Count; y++)
                {
                    licenses[x].courses[y].completed = userLicense.IsCourseCompleted(licenses[x].courses[y].index);

                    // The mapped license's courses are addressed by the same position y, so this
                    // relies on that license having a course list matching licenses[x].
                    if (licensesByClass.ContainsKey(userLicense.vehicleClass))
                    {
                        licensesByClass[userLicense.vehicleClass].courses[y].completed = licenses[x].courses[y].completed;
                    }
                }
            }
        }
    }

    public License FindLicense(VehicleClass m_vehicleClass)
    {
        if (licensesByClass.ContainsKey(m_vehicleClass))
        {
            return licensesByClass[m_vehicleClass];
        }
        return null;
    }
    
    private void SaveAsset()
    {
    }
}
