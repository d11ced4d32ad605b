/*
 * Unity asset holding the list of daily rewards, with no logic beyond storage.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "DailyRewardsDB", menuName = "Daily Rewards Database", order = 9)]
public class DailyRewardsDB : ScriptableObject
{
    public List<DailyReward> dailyRewards = new List<DailyReward>();
}
