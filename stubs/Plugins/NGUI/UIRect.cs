// Stand-in of NGUI (UIRect): the base of widgets and panels; only their alpha. No drawing.
using UnityEngine;

public abstract partial class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}
