/*
 * Rebuilds the achievement grid each time the object is enabled. It clears the grid's children,
 * creates one achievementPrefab per GameManager achievement in list order, passes each its
 * Achievement through AchievementNode.Set, and then asks the grid to reposition.
 */
using UnityEngine;

public class AchievementList : MonoBehaviour {
    [SerializeField]
    GameObject achievementPrefab;

    UIGrid m_grid;

    UIGrid grid {
        get {
            if (m_grid == null)
                m_grid = GetComponentInChildren<UIGrid>();
            return m_grid;
        }
    }

    void OnEnable() {
        Custom.ClearNodes(grid.transform);
        for (int i = 0; i < GameManager.Instance.achievements.Count; i++) {
            Achievement ach = GameManager.Instance.achievements[i];
            GameObject go = Custom.CreateObject(achievementPrefab, grid.transform);
            go.GetComponent<AchievementNode>().Set(ach);
        }

        // The grid is flagged once, after the loop, so it lays out the complete new set of
        // children together.
        grid.repositionNow = true;
    }

}
