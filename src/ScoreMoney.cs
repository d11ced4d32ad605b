/*
 * Serializable pair of a float score and an integer money amount, with a parameterless
 * constructor.
 */
using System;

[Serializable]
public class ScoreMoney
{
	public float score;
	public int money;

	public ScoreMoney ()
	{
	}

	public ScoreMoney(float m_score, int m_money)
	{
		score = m_score;
		money = m_money;
	}
}
