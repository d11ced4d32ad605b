/*
 * Each frame, moves actualLerpValue from 100 toward 500 over m_TimeForLerpInSeconds seconds.
 */
using UnityEngine;

public class GoToValueInTime : MonoBehaviour 
{
	//time - seconds
	public float m_ActualLerpTime;
	public float actualLerpValue;
	public float m_TimeForLerpInSeconds = 10f;

	private float m_FromLerp = 100f;
	private float m_ToLerp = 500f;

	void Update()
	{
		m_ActualLerpTime = m_ActualLerpTime + Time.deltaTime;
		// E.g. 5 of 10 seconds gives 0.5, so 300; Lerp clamps past 1.
		float percentageComplete = (m_ActualLerpTime*100f/m_TimeForLerpInSeconds)/100;
		actualLerpValue = Mathf.Lerp(m_FromLerp, m_ToLerp, percentageComplete);
	}
}
