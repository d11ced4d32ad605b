/*
 * Animates a UILabel showing the player's gold. When the component is enabled, or OnFinanceChanged
 * reports a gold change, a coroutine reads the total from GameManager and counts the shown value
 * up or down over duration seconds, playing a sound first. Gold holds what the label currently
 * shows, so each count starts from wherever the previous one stopped. Awake sets Gold to the live
 * total, so the first count after startup does nothing unless the total has changed since.
 */
using System.Collections;
using UnityEngine;

public class FinanceGold : MonoBehaviour
{
	private UILabel label;

	public static FinanceGold Instance;

	private PlayUISound sound;

	private long Gold;

	private long totalGold;

	private long score;

	private float duration = 0.5f;

	private void Awake()
	{
		Instance = this;
		label = GetComponent<UILabel>();
		totalGold = GameManager.Instance.finance.gold;
		label.text = totalGold.ToCurrency();
		sound = GetComponent<PlayUISound>();
		Gold = totalGold;
	}

	private void OnEnable()
	{
		Delegates.OnFinanceChanged += OnFinanceChanged;
		UpdateGold();
	}

	private void OnDisable()
	{
		Delegates.OnFinanceChanged -= OnFinanceChanged;
	}

	public void UpdateGold(float delay = 0f)
	{
		StartCoroutine(CountTo(delay));
	}

	private IEnumerator CountTo(float delay = 0f)
	{
		if (delay > 0f)
		{
			yield return Yielders.Get(delay);
		}
		totalGold = GameManager.Instance.finance.gold;
		score = Gold;
		long target = totalGold;
		// When the shown value already equals the total, the coroutine ends without animating or
		// playing the sound.
		if (target == score)
		{
			StopCoroutine(CountTo(delay));
			yield break;
		}
		long start = score;
		try
		{
			sound.PlayIfCan();
		}
		catch
		{
		}
		float timer = 0f;
		while (timer < duration)
		{
			try
			{
				float amount = timer / duration;
				// Example: counting from 100 to 300 with timer 0.25 of 0.5 gives amount 0.5, so
				// the label shows 200.
				score = (long)Mathf.Lerp(start, target, amount);
				Gold = score;
				label.text = Gold.ToCurrency();
			}
			catch
			{
			}
			yield return null;
			timer += Time.deltaTime;
		}
		score = target;
		Gold = score;
		label.text = Gold.ToCurrency();
		StopCoroutine(CountTo(delay));
	}

	private void OnFinanceChanged(PriceType type)
	{
		if (type == PriceType.Gold)
		{
			StartCoroutine(CountTo(0.1f));
		}
	}
}
