// Stand-in of NGUI (UIWidget): a widget's colour (alpha is its a), width and height. No drawing.
using UnityEngine;

public partial class UIWidget : UIRect
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}
}
