// Stand-in of NGUI (UITable): the game only names the type.
using UnityEngine;

public partial class UITable : MonoBehaviour
{
}
