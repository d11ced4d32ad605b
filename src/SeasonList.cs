/*
 * Builds one node per season on first enable and only refreshes those nodes on later enables. It
 * clears the menu's selected season each time.
 */
using UnityEngine;

public class SeasonList : MonoBehaviour {
	[SerializeField]
	private GameObject seasonNodePrefab;

	[SerializeField]
	WindowUI windowUI;

	/// <summary>
	/// Set on first build so later enables refresh instead of duplicating nodes.
	/// </summary>
	bool created;

	UIGrid m_grid;
	UIGrid grid{
		get{
			if(m_grid == null){
				m_grid = GetComponentInChildren<UIGrid>();
			}
			return m_grid;
		}
	}
	
	void OnEnable () {
		GameManager.selectedMenuSeason = null;
		if (created) {
			UpdateChildren();
		} else {
			AddChildren();
		}
	}

	void UpdateChildren () {
		// Only active nodes are refreshed; hidden ones are skipped.
		SeasonNode[] seasons = grid.GetComponentsInChildren<SeasonNode>(false);
		for (int i = 0; i < seasons.Length; i++) {
			seasons[i].Set();
		}
		grid.repositionNow = true;
	}

	void AddChildren () {
		created = true;
		Season[] seasons = GameManager.Instance.seasons;
		for (int i = 0; i < seasons.Length; i++) {
			GameObject go = Custom.CreateObject(seasonNodePrefab, grid.transform);
			go.GetComponent<SeasonNode>().Set(seasons[i], windowUI);
		}
		grid.repositionNow = true;
	}
}
