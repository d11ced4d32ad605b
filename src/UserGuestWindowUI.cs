/*
 * Shows the profile's display name in a label once, at Start.
 */
using UnityEngine;

public class UserGuestWindowUI : MonoBehaviour
{
    [SerializeField]
    UILabel username;

    void Start()
    {
        username.text = GameManager.Instance.profile.display_name;
    }

}
