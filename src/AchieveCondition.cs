/*
 * Serializable achievement condition: the measured parameter, target score and comparison, when it
 * is checked, completion state, and a duration with running timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class AchieveCondition {
	public AchievementParameter parameter;
	public float score;
	public bool boolValue;
	public bool completed;
	public CustomOperator comparer;
	public AchievementCheckTime checkTime;
	public AchievementScoreType scoreType;
	public CareerSeasonObj season;
	public float duration;
	public float m_timer;
	
	/// <summary>
	/// Starts incomplete, checked at Runtime, with every number zero.
	/// </summary>
	public AchieveCondition() {
		completed = false;
		score = 0.0f;
		duration = 0.0f;
		checkTime = AchievementCheckTime.Runtime;
		m_timer = 0.0f;
	}

	public void SetOk() {
		completed = true;
	}
}
