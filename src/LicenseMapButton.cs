/*
 * Each enable schedules a single call to Animasyon after 1.5 seconds, which plays the scale tween
 * only when GameManager reports one or more waiting courses.
 */
using UnityEngine;

public class LicenseMapButton : MonoBehaviour
{
	private ScaleTweener m_tweener;

	private const string animasyon = "Animasyon";

	private ScaleTweener tweener
	{
		get
		{
			if (m_tweener == null)
			{
				m_tweener = GetComponent<ScaleTweener>();
			}
			return m_tweener;
		}
	}

	private void OnEnable()
	{
		CancelInvoke(animasyon);
		Invoke(animasyon, 1.5f);
	}

	private void Animasyon()
	{
		int waitingCount = GameManager.Instance.WaitingLCoursesCount();
		if (waitingCount > 0)
		{
			tweener.Tween();
		}
	}
}
