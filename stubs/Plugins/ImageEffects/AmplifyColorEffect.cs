// Stand-in of the Amplify Color asset's camera effect (AmplifyColorEffect, global namespace): a camera
// component that is on or off; it draws nothing.
using UnityEngine;

public partial class AmplifyColorEffect : MonoBehaviour
{
}
