/*
 * Serializable definition of a game mode, with a track lookup by scene name and a field-by-field
 * copy; ModeTrackInfo pairs a track with its start time and lap count.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ModeCore
{
	public string title;
    public ModeTrackInfo[] trackInfos = new ModeTrackInfo[1];
    public VehicleObj[] vehicles = new VehicleObj[3];
    public TypeReferences.ClassTypeReference modeType;
    public UIAtlas menuAtlas;
	public string menuSpriteName;
	public float modDriftParaCarpan = 1;
    public bool active = true;
    public int modeMaxMoney;
	public int goldCupMoney;
	public int silverCupMoney;
	public int bronzeCupMoney;

    /// <summary>
    /// Returns the first entry whose track scene name equals _track.sceneName, or null when none
    /// matches; each element and its trackObj must be non-null.
    /// </summary>
    public ModeTrackInfo FindTrackInfo(Track _track)
    {
        for (int i = 0; i < trackInfos.Length; i++)
        {
            ModeTrackInfo trackInfo = trackInfos[i];

            if (trackInfo.trackObj.m_track.sceneName.Equals(_track.sceneName))
                return trackInfo;
        }

        return null;
    }

    /// <summary>
    /// Copies every field from _clone; trackInfos and vehicles become the same array instances, so
    /// later element changes show in both modes.
    /// </summary>
    public void Clone(ModeCore _clone)
    {
        title = _clone.title;
        trackInfos = _clone.trackInfos;
        vehicles = _clone.vehicles;
        modeType = _clone.modeType;
        menuAtlas = _clone.menuAtlas;
        menuSpriteName = _clone.menuSpriteName;
        active = _clone.active;
        modeMaxMoney = _clone.modeMaxMoney;
        modDriftParaCarpan = _clone.modDriftParaCarpan;
        goldCupMoney = _clone.goldCupMoney;
        silverCupMoney = _clone.silverCupMoney;
        bronzeCupMoney = _clone.bronzeCupMoney;
    }
}

[System.Serializable]
public class ModeTrackInfo
{
    public TrackObj trackObj;
    public float startTime;
    public int laps;

    public ModeTrackInfo(TrackObj _trackObj, float _startTime, int _laps)
    {
        trackObj = _trackObj;
        startTime = _startTime;
        laps = _laps;    
    }

    public ModeTrackInfo()
    {
    }
}
