/*
 * Serializable season of career events. Its completed flag is recomputed from the events whenever
 * one is marked done or GetCompleted is called; the other methods are lookups by event id or scene
 * name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Season
{
	public string id;
    public CareerEvent[] careerEvents;
	public VehicleClass vehicleClass;
    public ScoreMoney goldScore;
	public ScoreMoney silverScore;
	public ScoreMoney bronzeScore;
	public UIAtlas menuAtlas;
	public string menuSpriteName;
	public bool completed;
    public List<string> vehicles = new List<string>();
    public string[] localizeTitles = new string[0];

    /// <summary>
    /// Marks only the first event with this id, then recomputes the season flag.
    /// </summary>
    public void SetEventCompleted(string eventId)
    {
        for (int i = 0; i < careerEvents.Length; i++)
        {
            if (careerEvents[i].id == eventId)
            {
                careerEvents[i].completed = true;
                break;
            }
        }

        CheckSeasonCompleted();
    }

    /// <summary>
    /// Marks every event whose id is in the list; ids not in this season are ignored.
    /// </summary>
    public void SetEventsCompleted(List<string> events)
    {
        for (int i = 0; i < careerEvents.Length; i++)
        {
            if (events.Contains(careerEvents[i].id))
            {
                careerEvents[i].completed = true;
            }
        }

        CheckSeasonCompleted();
    }

    public bool GetCompleted()
    {
        CheckSeasonCompleted();
        return completed;
    }

    /// <summary>
    /// Complete only when every event is; an empty careerEvents array counts as complete, since 0
    /// equals 0.
    /// </summary>
    public void CheckSeasonCompleted()
    {
        int count = 0;
        for (int i = 0; i < careerEvents.Length; i++)
        {
            if (careerEvents[i].completed)
                count++;
        }

        completed = (count == careerEvents.Length);
    }

    /// <summary>
    /// localizeTitles needs one entry per known language, in the same order.
    /// </summary>
    public string GetLocalization()
    {
        int ind = System.Array.IndexOf(Localization.knownLanguages, Localization.language);
        return localizeTitles[ind];
    }

    /// <summary>
    /// Matches on each event's scene name, not its id.
    /// </summary>
    public bool HasTrack(string trackName)
    {
        for (int i = 0; i < careerEvents.Length; i++)
        {
            if (careerEvents[i].levelValues.sceneName == trackName)
                return true;
        }

        return false;
    }

    public CareerEvent FindEvent(string eventId)
    {
        for (int i = 0; i < careerEvents.Length; i++)
        {
            if (careerEvents[i].id == eventId)
                return careerEvents[i];
        }

        return null;
    }

    /// <summary>
    /// Returns null both for the first event and for an unknown id.
    /// </summary>
    public CareerEvent GetPrevEvent(string eventId)
    {
        for (int i = 0; i < careerEvents.Length; i++)
        {
            if (careerEvents[i].id == eventId)
            {
                if (i > 0)
                    return careerEvents[i - 1];
                else
                    return null;
            }
                
        }

        return null;
    }

    /// <summary>
    /// Returns the index of the first unfinished event, or 0 when all are completed or there are
    /// none.
    /// </summary>
    public int GetUnCompletedEventInd()
    {
        for (int i = 0; i < careerEvents.Length; i++)
        {
            if (!careerEvents[i].completed)
                return i;
        }
        return 0;
    }
}
