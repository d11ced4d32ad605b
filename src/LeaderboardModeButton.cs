/*
 * A mode button that, when clicked, asks the LeaderboardsUI above it to show the track list for
 * its configured score type, using its title as the heading.
 */
using UnityEngine;

public class LeaderboardModeButton : MonoBehaviour {
    [SerializeField]
    string title;
    [SerializeField]
    ScoreType scoreType;

    LeaderboardsUI m_manager;

    LeaderboardsUI manager
    {
        get { 
            if(m_manager == null)
                m_manager = GetComponentInParent<LeaderboardsUI>();
            return m_manager;
        }
    }

    void OnClick() {
        manager.ShowTracks(scoreType, title);
    }
}
