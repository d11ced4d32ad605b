// Stand-in of NGUI (UICenterOnChild): the game only looks the component up.
using UnityEngine;

public partial class UICenterOnChild : MonoBehaviour
{
}
