// Stand-in of NGUI (UISlider): a value in 0..1; a change made while the slider is active and enabled runs
// the onChange delegates (the start's "slide" sets value). No drawing.
using System.Collections.Generic;
using UnityEngine;

public partial class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v)
				return;
			mValue = v;
			if (isActiveAndEnabled)
				EventDelegate.Execute(onChange);
		}
	}
}
