/*
 * On each enable, enables the button only when logged in to the server and IsPassTime(last_sync,
 * 3600) holds.
 */
using UnityEngine;

public class SyncProgressButton : MonoBehaviour
{

    void OnEnable()
    {
        GetComponent<UIButton>().enabled = GameManager.Instance.IsServerLoggedIn() && Custom.IsPassTime(GameManager.Instance.profile.last_sync, 3600) ;
    }

    void OnClick()
    {


    }
}
