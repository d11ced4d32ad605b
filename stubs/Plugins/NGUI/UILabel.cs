// Stand-in of NGUI (UILabel): a widget's text (null reads as "") and font size. No drawing.
using UnityEngine;

public partial class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}
}
