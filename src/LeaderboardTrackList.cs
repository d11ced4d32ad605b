/*
 * Rebuilds the track list each time it is enabled. For every GameManager track it adds one
 * LeaderboardTrackNode per leaderboard whose score type matches the parent LeaderboardsUI
 * selection, then repositions the grid.
 */
using UnityEngine;

public class LeaderboardTrackList : MonoBehaviour {
    [SerializeField]
    GameObject leaderboardTrackPrefab;

    UIGrid m_grid;
    UIGrid grid {
        get {
            if (m_grid == null)
                m_grid = GetComponentInChildren<UIGrid>();
            return m_grid;
        }
    }

    LeaderboardsUI m_manager;
    LeaderboardsUI manager {
        get {
            if (m_manager == null)
                m_manager = GetComponentInParent<LeaderboardsUI>();
            return m_manager;
        }
    }

    void OnEnable() {
        Custom.ClearNodes(grid.transform);
        foreach (var track in GameManager.Instance.tracks)
        {
            foreach (var l in track.leaderboards)
            {
                // A track with several leaderboards of the selected type gets one row for each,
                // and a track with none gets no row.
                if (l.scoreType != manager.selectedScoreType)
                    continue;
                GameObject go = Custom.CreateObject(leaderboardTrackPrefab, grid.transform);
                go.GetComponent<LeaderboardTrackNode>().Set(track.trackName, track.sceneName, l.leaderboardId);
            }
        }


        grid.repositionNow = true;
    }

}
