/*
 * Switches the leaderboard screen between the mode list and the track list. Enabling it
 * initializes game services and shows the modes, while ShowTracks records the chosen score type,
 * which the track rows then read.
 */
using UnityEngine;

public class LeaderboardsUI : MonoBehaviour {
    [SerializeField]
    GameObject modes;
    [SerializeField]
    GameObject tracks;
    [SerializeField]
    UILabel title;

    [HideInInspector]
    public ScoreType selectedScoreType;

    const string defaultTitle = "LEADERBOARDS";

    void OnEnable() {
        GameManager.Instance.GS_Init();   
        ShowModes();
    }

    public void ShowTracks(ScoreType scoreType, string tableTitle) {
        // The selection is stored before tracks is activated, so the track list's OnEnable filters
        // by the new type.
        selectedScoreType = scoreType;
        modes.SetActive(false);
        tracks.SetActive(true);
        title.text = tableTitle;
    }

    public void ShowModes() {
        modes.SetActive(true);
        tracks.SetActive(false);
        title.text = defaultTitle;
    }
}
