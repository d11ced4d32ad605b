/*
 * Holds one configured daily reward: its day, whether it gives coins or a vehicle, and the image
 * and title colour used to show it.
 */
using UnityEngine;
using System;

[Serializable]
public class DailyReward {
	public string id;
	public DailyRewardType rewardType;
	public int day;
	public string vehicleId;
	public int coin;
	public UIAtlas atlas;
	public string spritename;
	public Color titleColor = Color.black;
}
