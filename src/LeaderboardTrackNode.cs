/*
 * One leaderboard row. Set stores the leaderboard id, shows the track name, and shows either the
 * best drift score or the best time for that scene, depending on the parent's selected score type.
 * A click then opens that leaderboard.
 */
using UnityEngine;

public class LeaderboardTrackNode : MonoBehaviour {
    [SerializeField]
    UILabel title;
    [SerializeField]
    UILabel score;

    [SerializeField]
    string leaderboardId;

    LeaderboardsUI m_manager;
    LeaderboardsUI manager {
        get {
            if (m_manager == null)
                m_manager = GetComponentInParent<LeaderboardsUI>();
            return m_manager;
        }
    }

    public void Set(string trackName, string sceneName, string m_leaderboardId) {
        leaderboardId = m_leaderboardId;
        title.text = trackName;
        if (manager.selectedScoreType == ScoreType.Drift) {
            // For any other score type, the score label keeps the text it already had.
            score.text = Custom.ToDriftScore(GameManager.Instance.statics.GetBestDrift(null, sceneName));
        } else if (manager.selectedScoreType == ScoreType.TimeTrial) {
            score.text = Custom.Time2String(GameManager.Instance.statics.GetBestTime(null, sceneName));
        }
    }

    public void OnClick() {
        // An empty id, whether left by the inspector or passed to Set, turns the row into a way
        // back to the mode list.
        if (string.IsNullOrEmpty(leaderboardId)) {
            //return to Modes
            manager.ShowModes();
            return;
        }
        GameManager.Instance.ShowLeaderboard(leaderboardId);
    }
}
