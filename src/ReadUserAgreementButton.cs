/*
 * Opens the user agreement page in the system browser when clicked.
 */
using UnityEngine;

public class ReadUserAgreementButton : MonoBehaviour {
    private void OnClick()
    {
        Application.OpenURL("http://studio.example/user-agreement.html");
    }
}
