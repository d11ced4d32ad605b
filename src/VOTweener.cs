using System.Collections.Generic;
using UnityEngine;

public class VOTweener : MonoBehaviour 
{
	public bool manual;			//let the manual auto-tweeners and manual trigger tweening start
	public float delay;			//any object tween delay
	public float waitOnFinish;	//wait on tween-finish - have to use it with stop and play manuals
	/// <summary>
	/// Above 0, colour and scale tweeners swing back and forth with this many seconds per half.
	/// </summary>
	public float timer;			//periodic functioning
	public float duration = 1f;	//duration for the functioning
	public UITweener.Style style = UITweener.Style.Once;		//playing style for tween
	public UITweener.Method method = UITweener.Method.Linear;	//play method
	/// <summary>
	/// Default curve is an ease-in-out from 0 to 1.
	/// </summary>
	public AnimationCurve animationCurve = 						//play animation curve, based from 0 to 1
		new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

	[Space(25)]
	public List<EventDelegate> onFinish = new List<EventDelegate>();

	//for the tween setter on play from selection
	public void SetCommonValues(float m_duration, float m_delay, bool m_manual)
	{
		duration = m_duration;
		delay = m_delay;
		manual = m_manual;
	}
}
