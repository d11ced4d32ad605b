// Stand-in of NGUI (UIPanel): a panel's alpha (0..1). Nothing is clipped here, so every widget is
// visible within its panel. No drawing.
using UnityEngine;

public partial class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public bool IsVisible(UIWidget w)
	{
		return true;
	}
}
