/*
 * Fills progress labels when enabled. When syncType is Local the values come from live game state,
 * otherwise from the cached remote summary. Both sides show the last sync as a date or the
 * localized "Never", money, owned vehicles over total, licenses, and events over seasons.
 */
using UnityEngine;

public class UserProgressWindowUI : MonoBehaviour
{
    [SerializeField]
    SyncType syncType;

    [SerializeField]
    UILabel lastSync;
    [SerializeField]
    UILabel coins;
    [SerializeField]
    UILabel vehicles;
    [SerializeField]
    UILabel events;

    [SerializeField]
    UILabel licenses ;
      
    
    void OnEnable()
    {
        if (syncType.Equals(SyncType.Local))
        {
            // A null profile, or a last_sync of 0, shows "Never".
            if (GameManager.Instance.profile != null && GameManager.Instance.profile.last_sync > 0)
                lastSync.text = Custom.ToString(Custom.UtcTimestampToDate(GameManager.Instance.profile.last_sync));
            else
                lastSync.text = Custom.GetLocalizeStr("Never");

            coins.text = Custom.ToCurrency(GameManager.Instance.finance.money);
            // The count and total are joined before the conversion, for example 5 owned out of 20
            // gives "5/20".
            vehicles.text = Custom.ToString( GameManager.Instance.vehicleInventory.vehicles.Count + "/" + GameManager.Instance.vehicleDB.vehicleList.Count);


            {
                //LICENSES
                System.Collections.Generic.List<string> completedLicenses = new System.Collections.Generic.List<string>() ;
                // Collects the names of completed licenses, copies them to an array and joins them
                // with ", ". For example, A and C completed gives "A, C". With none completed, an
                // empty array is passed to Implode.
                for (int i = 0; i < GameManager.Instance.licenses.Count; i++)
                {
                    if (GameManager.Instance.licenses[i].completed)
                    {
                        completedLicenses.Add(GameManager.Instance.licenses[i].licenseName);
                    }
                }
                string[] licenseNames = new string[completedLicenses.Count];
                for (int i = 0; i < completedLicenses.Count; i++)
                {
                    licenseNames[i] = completedLicenses[i];
                }
                licenses.text = Custom.Implode(licenseNames, ", ");
            }
            // Events are shown as the number of user events over the number of seasons, for
            // example "3/8".
            events.text = string.Format("{0}/{1}", GameManager.Instance.userEvents.Count, GameManager.Instance.seasons.Length);
            
        }
        else
        {
            // The remote side reads remoteDataSummary without a null check. Its licenses value is
            // already a string.
            if (GameManager.Instance.remoteDataSummary.last_sync > 0)
                lastSync.text = Custom.ToString(Custom.UtcTimestampToDate(GameManager.Instance.remoteDataSummary.last_sync));
            else
                lastSync.text = Custom.GetLocalizeStr("Never");

            coins.text = Custom.ToCurrency(GameManager.Instance.remoteDataSummary.money);
            // The vehicle total comes from the local vehicleDB, just as on the local side.
            vehicles.text = Custom.ToString( GameManager.Instance.remoteDataSummary.vehicleCount + "/" + GameManager.Instance.vehicleDB.vehicleList.Count);
            licenses .text = GameManager.Instance.remoteDataSummary.licenses ;

            events.text = string.Format("{0}/{1}", GameManager.Instance.remoteDataSummary.eventCount, GameManager.Instance.seasons.Length);

        }
        

    }

}
