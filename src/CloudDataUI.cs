/*
 * Holds inspector references to the money, gold, vehicle count and last sync labels, marked as
 * either the download or the upload side.
 */
using UnityEngine;

public class CloudDataUI : MonoBehaviour
{

    enum DataType
    {
        Download, Upload
    }
    [SerializeField]
    DataType dataType;

    [SerializeField]
    UILabel money;

    [SerializeField]
    UILabel gold;

    [SerializeField]
    UILabel vehicleCount;

    [SerializeField]
    UILabel lastSync;

    
    void OnEnable()
    {

    }
}
