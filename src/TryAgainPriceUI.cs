/*
 * On enable, shows the continue price from LevelManager in the label.
 */
using UnityEngine;

public class TryAgainPriceUI : MonoBehaviour {
	[SerializeField] UILabel price;
	[SerializeField] GameObject moneyIcon;

	void OnEnable () {
		PriceGroup priceGroup = LevelManager.Instance.CalculateContinuePrice ();
		price.text = priceGroup.amount.ToString (false, false);
	}
}
