// Stand-in of NGUI (UIEventListener): hands the OnPress message its object receives (the start sends
// OnPress(true) / OnPress(false) for a press) to the onPress delegate set in code.
using UnityEngine;

public partial class UIEventListener : MonoBehaviour
{
	public delegate void BoolDelegate(GameObject go, bool state);

	public BoolDelegate onPress;

	void OnPress(bool isPressed)
	{
		if (onPress != null)
			onPress(gameObject, isPressed);
	}

	// The listener of go, added if missing.
	public static UIEventListener Get(GameObject go)
	{
		return NGUITools.AddMissingComponent<UIEventListener>(go);
	}
}
