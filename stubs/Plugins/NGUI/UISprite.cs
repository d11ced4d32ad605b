// Stand-in of NGUI (UISprite): which sprite of which atlas, and how much of it is filled (0..1). No
// drawing.
using UnityEngine;

public partial class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;
	[SerializeField] float mFillAmount = 1f;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
