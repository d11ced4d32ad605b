/*
 * Each time it is enabled, rebuilds nodes for daily rewards not yet claimed, in list order. Only
 * the first of them gets the claim button, and any claim is passed on to the cek component.
 */
using UnityEngine;

public class DailyRewardList : MonoBehaviour {
	[SerializeField]
	private GameObject rewardNode;

	[SerializeField]
	DailyRewardsCek cek;

	UIGrid grid;

	void OnEnable () {
		if(grid == null){
			grid = GetComponentInChildren<UIGrid>();
		}

		if(grid == null){
			return;
		}
		Custom.ClearNodes(grid.transform);

		// With days 1 to 7 and days 1 and 2 claimed, day 3 is open and days 4 to 7 are locked.
		bool opened = true;
		for (int i = 0; i < GameManager.Instance.dailyRewards.Count; i++) {
			if (!GameManager.Instance.userDailyRewards.ContainsKey(GameManager.Instance.dailyRewards[i].id)) {
				GameObject go = Custom.CreateObject(rewardNode, grid.transform);
				go.name = "Reward "+ GameManager.Instance.dailyRewards[i].day.ToString();
				go.GetComponent<DailyRewardNode>().Set(opened, GameManager.Instance.dailyRewards[i]);
				opened = false;
			}
		}
		grid.repositionNow = true;
	}

	public void IslemTamam () {
		cek.Claim();
	}
}
