/*
 * Flattens a list of season assets into an array of Season objects for lookup by id. Init must run
 * before FindSeason. It clears completion on each season and its career events, and stores each
 * season at the same index in m_seasons. FindSeason then scans that array in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AllSeasons
{
    public List<CareerSeasonObj> careerSeasons = new List<CareerSeasonObj>();
}

public class CareerDB : ScriptableObject
{
    public AllSeasons allSeasons;
    
	public Season[] m_seasons;

	public void Init()
    {
        // With no seasons, m_seasons keeps whatever value it had before.
        if(allSeasons.careerSeasons.Count == 0)
        {
            return;
        }

        m_seasons = new Season[allSeasons.careerSeasons.Count];
        for (int x = 0; x < allSeasons.careerSeasons.Count; x++)
        {
            // A null season leaves its slot in m_seasons null.
            if (allSeasons.careerSeasons[x].season != null)
            {
                allSeasons.careerSeasons[x].season.completed = false;
                for (int y = 0; y < allSeasons.careerSeasons[x].season.careerEvents.Length; y++)
                {
                    allSeasons.careerSeasons[x].season.careerEvents[y].completed = false;
                }
                m_seasons[x] = allSeasons.careerSeasons[x].season;
            }
        }
    }

	/// <summary>
	/// seasonId is only read. The result is the first season whose id is string-equal to it, or
	/// null.
	/// </summary>
	public Season FindSeason(ref string seasonId)
	{
		for (int x = 0; x < m_seasons.Length; x++)
		{
			if (m_seasons[x].id == seasonId)
			{
				return m_seasons[x];
			}
		}
		return null;
	}
}
