/*
 * Logs out of the game server when this UI element is clicked.
 */
using UnityEngine;

public class CancelSyncProfile : MonoBehaviour {
    
    void OnClick()
    {
        GameManager.Instance.LogoutServer();
    }
}
