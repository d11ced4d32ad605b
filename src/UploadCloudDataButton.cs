/*
 * Unity component whose Start and Update callbacks hold no statements.
 */
using UnityEngine;

public class UploadCloudDataButton : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
