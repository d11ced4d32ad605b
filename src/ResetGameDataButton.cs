/*
 * On click, this only writes a debug log line.
 */
using UnityEngine;

public class ResetGameDataButton : MonoBehaviour
{

    void OnClick()
    {
        Debug.Log("popup");
    }
}
