/*
 * Serializable track settings with lookups over its leaderboards by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Track
{
	public string sceneName;
	public string trackName;
    public List<Leaderboard> leaderboards = new List<Leaderboard>();
    public AudioClip soundtrack;
	public bool hasTunnel;
	public bool fogLight;
	public Cubemap cubemap;
	public int price;
	public PriceType priceType;
	public bool isLoop = false;
	public float musicVolume = 1f;
	public float goldCupScore;
	public float silverCupScore;
	public float bronzeCupScore;
	public UIAtlas menuAtlas;
	public string menuSpriteName;

    /// <summary>
    /// Returns the score type of the first leaderboard with this id, or TimeTrial when none
    /// matches, so a missing id looks like a time-trial board; HasLeaderboard tells the two apart.
    /// </summary>
    public ScoreType GetLeaderboardScoreType(string leaderboardId)
    {
        foreach (Leaderboard leaderboard in leaderboards)
        {
            if (leaderboard.leaderboardId == leaderboardId)
                return leaderboard.scoreType;
        }

        return ScoreType.TimeTrial;
    }

    public bool HasLeaderboard(string leaderboardId)
    {
        foreach (Leaderboard leaderboard in leaderboards)
        {
            if (leaderboard.leaderboardId == leaderboardId)
                return true;
        }

        return false;
    }


    /// <summary>
    /// Any price other than 0 counts as not free, whatever priceType is.
    /// </summary>
    public bool isFree
	{
		get { return price == 0; }
	}
}
