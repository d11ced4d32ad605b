// Stand-in of NGUI (UIPlaySound): the game uses only its list of triggers.
using UnityEngine;

public partial class UIPlaySound : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnEnable,
		OnDisable
	}
}
