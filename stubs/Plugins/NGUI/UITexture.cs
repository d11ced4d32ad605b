// Stand-in of NGUI (UITexture): the texture a widget shows. No drawing.
using UnityEngine;

public partial class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}
