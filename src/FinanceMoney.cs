/*
 * Animates a UILabel showing the player's money. Each enable reinitialises the label and the money
 * field from GameManager and subscribes to OnFinanceChanged, so changes made while the component
 * was disabled appear at once rather than counting. Later money changes, or UpdateMoney calls, run
 * a coroutine that plays the coin sound and counts from the shown value to the new total over
 * duration seconds.
 */
using System.Collections;
using UnityEngine;

public class FinanceMoney : MonoBehaviour
{
	private UILabel label;

	public static FinanceMoney Instance;

	private PlayUISound sound;

	private long money;

	private long totalMoney;

	private long score;

	private float duration = 0.5f;

	private void OnEnable()
	{
		Instance = this;
		label = GetComponent<UILabel>();
		totalMoney = GameManager.Instance.finance.money;
		label.text = totalMoney.ToCurrency();
		sound = GetComponent<PlayUISound>();
		money = totalMoney;
		RefreshValue();
		Delegates.OnFinanceChanged += OnFinanceChanged;
	}

	private void OnDisable()
	{
		Delegates.OnFinanceChanged -= OnFinanceChanged;
	}

	public void UpdateMoney(float delay = 0f)
	{
		StartCoroutine(CountTo(delay));
	}

	private void RefreshValue()
	{
		money = GameManager.Instance.finance.money;
		label.text = money.ToCurrency();
	}

	private IEnumerator CountTo(float delay = 0f)
	{
		if (delay > 0f)
		{
			yield return Yielders.Get(delay);
		}
		totalMoney = GameManager.Instance.finance.money;
		score = money;
		long target = totalMoney;
		if (target == score)
		{
			StopCoroutine(CountTo(delay));
			yield break;
		}
		AudioController.Instance.Coin(true);
		long start = score;
		float timer = 0f;
		while (timer < duration)
		{
			try
			{
				float amount = timer / duration;
				score = (long)Mathf.Lerp(start, target, amount);
				money = score;
				label.text = money.ToCurrency();
			}
			catch
			{
			}
			yield return null;
			// The timer advances after the frame yield, so the first frame drawn shows exactly the
			// start value. The lines after the loop then snap the label to the exact target.
			timer += Time.deltaTime;
		}
		score = target;
		money = score;
		label.text = money.ToCurrency();
		StopCoroutine(CountTo(delay));
	}

	private void OnFinanceChanged(PriceType type)
	{
		if (type == PriceType.Money)
		{
			StartCoroutine(CountTo(0.1f));
		}
	}
}
