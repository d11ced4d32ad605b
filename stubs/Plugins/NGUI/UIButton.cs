// Stand-in of NGUI (UIButton): a click (the OnClick message, which the start sends) runs the onClick
// delegates while the button is enabled (isEnabled: the component is enabled and the button not switched
// off). Its colours tint the UIWidget of tweenTarget (its own object by default): defaultColor while
// enabled, disabledColor while switched off. No drawing.
using System.Collections.Generic;
using UnityEngine;

public partial class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	[SerializeField] bool mSwitchedOn = true;
	[SerializeField] bool mInitDone;
	[SerializeField] Color mStartingColor = Color.white;
	[SerializeField] Color mDefaultColor = Color.white;

	public bool isEnabled
	{
		get { return enabled && mSwitchedOn; }
		set
		{
			mSwitchedOn = value;
			ApplyColor();
		}
	}

	public Color defaultColor
	{
		get
		{
			Init();
			return mDefaultColor;
		}
		set
		{
			Init();
			mDefaultColor = value;
			ApplyColor();
		}
	}

	// Back to the colour the button started with.
	public void ResetDefaultColor()
	{
		Init();
		defaultColor = mStartingColor;
	}

	public void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}

	UIWidget targetWidget
	{
		get { return (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>(); }
	}

	void Init()
	{
		if (mInitDone)
			return;
		mInitDone = true;
		UIWidget w = targetWidget;
		mStartingColor = w != null ? w.color : Color.white;
		mDefaultColor = mStartingColor;
	}

	void ApplyColor()
	{
		Init();
		UIWidget w = targetWidget;
		if (w != null)
			w.color = isEnabled ? mDefaultColor : disabledColor;
	}
}
