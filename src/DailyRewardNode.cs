/*
 * Displays one daily reward as either a car panel or a coin panel, with a locked or claim button.
 * Claiming records the reward, grants the vehicle or coins, plays a sound and notifies the parent
 * list.
 */
using UnityEngine;
using System;

public class DailyRewardNode : MonoBehaviour {

	[Serializable]
	class RewardObj {
		public GameObject self;
		public UISprite img;
		public void SetState (bool active) {
			self.SetActive(active);
		}
	}

	[Serializable]
	class CarReward : RewardObj {
		public UILabel brand;
		public UILabel model;
		public UISprite titleSprite;
		
		public Vehicle vehicle;

		/// <summary>
		/// Hides the panel when no vehicle matches the reward's id.
		/// </summary>
		public void Set (DailyReward r) {
			vehicle = GameManager.Instance.GetVehicleById(r.vehicleId);
			if(vehicle == null){
				SetState(false);
				return;
			}
			brand.text = vehicle.brand;
			model.text = vehicle.model;
			titleSprite.color = r.titleColor;

			img.atlas = r.atlas;
			img.spriteName = r.spritename;
		}
	}

	[Serializable]
	class CoinReward : RewardObj {
		public UILabel coinAmount;
		public void Set (DailyReward r) {
			coinAmount.text = Custom.ToCurrency(r.coin);
			img.atlas = r.atlas;
			img.spriteName = r.spritename;
		}
	}

	[SerializeField]
	UILabel title;

	[SerializeField]
	GameObject lockedButton;

	[SerializeField]
	GameObject claimButton;

	[SerializeField]
	CarReward car;

	[SerializeField]
	CoinReward coin;
	
	DailyReward reward;

	bool claimed;

	public void Set (bool opened, DailyReward m_reward) {
		// Exactly one of the locked and claim buttons is visible.
		lockedButton.SetActive(!opened);
		claimButton.SetActive(opened);

		title.text = string.Format("DAY {0}", m_reward.day);
		reward = m_reward;

		if (reward.rewardType == DailyRewardType.Car){
			car.Set(m_reward);
			car.SetState(car.vehicle != null);
			coin.SetState(false);
		} else {
			coin.Set(m_reward);
			car.SetState(false);
			coin.SetState(true);
		}
	}

	public void Claim () {
		// A second claim only notifies the list again, so the reward is granted once per node.
		if(claimed){
			GetComponentInParent<DailyRewardList>().IslemTamam();
			return;
		}
		claimed = true;

		GameManager.Instance.ClaimDailyReward(reward.id);
		if (reward.rewardType == DailyRewardType.Car){
			GameManager.Instance.UnlockBonusVehicle(car.vehicle);
			AudioController.Instance.Unlock(true);
		} else {
			// Adds the reward's coin amount to the player's money.
			GameManager.Instance.UpdateMoney(reward.coin, PriceType.Money, Operation.Add);
			AudioController.Instance.Coin(true);
		}
		GetComponentInParent<DailyRewardList>().IslemTamam();
	}
}
