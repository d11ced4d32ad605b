/*
 * Each time it is enabled, rebuilds the event nodes for the selected career season under a grid.
 * If no season is selected it goes back instead.
 */
using UnityEngine;

public class EventList : MonoBehaviour {
	[SerializeField]
	private GameObject eventPrefab;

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
		// Old nodes are cleared before the season check, so going back also leaves the grid empty.
		Custom.ClearNodes(grid.transform);
		if (MenuManager.Instance.selectedSeason == null) {
			MenuManager.Instance.GoBack(true);
			return;
		}

		CreateEvents();
	}

	void CreateEvents () {
		CareerEvent[] events = MenuManager.Instance.selectedSeason.careerEvents;
		for (int i = 0; i < events.Length; i++) {
			GameObject go = Custom.CreateObject(eventPrefab, grid.transform);
			go.GetComponent<EventNode>().Set(events[i]);
		}
		// Makes the grid lay out the new children.
		grid.repositionNow = true;
	}
}
