/*
 * Holds track assets and builds a non-serialized Track array and a lookup by scene name. Init
 * copies each asset's m_track into tracks in list order and indexes it by sceneName. When a scene
 * name repeats, the first track is indexed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Tracks", menuName = "Tracks Database", order = 3)]
public class TrackDB : ScriptableObject
{
    [Serializable]
    public class AllTracks
    {
        public List<TrackObj> tracks = new List<TrackObj>();
    }

    public AllTracks allTracks = new AllTracks();

    [NonSerialized]
    public Track[] tracks = new Track[0];

    /// <summary>
    /// Not recreated in Init, so repeated Init calls keep entries from earlier calls.
    /// </summary>
    public Dictionary<string, Track> tracksByName = new Dictionary<string, Track>();

    public void Init()
    {
        // The array is sized to the asset list, so every listed asset fills exactly one slot.
        tracks = new Track[allTracks.tracks.Count];
        for (int x = 0; x < allTracks.tracks.Count; x++)
        {
            TrackObj _trackObj = allTracks.tracks[x];
            tracks[x] = _trackObj.m_track;

            if (!tracksByName.ContainsKey(_trackObj.m_track.sceneName))
            {
                tracksByName.Add(_trackObj.m_track.sceneName, _trackObj.m_track);
            }
        }
    }
    
    public int TrackCount
    {
        get { return tracks.Length; }
    }

    private void RemoveNullObjects()
    {
        List<TrackObj> _tracks = allTracks.tracks;

        for (int x = 0; x < allTracks.tracks.Count; x++)
        {
            TrackObj _trackObj = allTracks.tracks[x];
            if (_trackObj == null)
            {
                _tracks.RemoveAt(x);
            }
        }
        allTracks.tracks = new List<TrackObj>(_tracks);
    }

    private void SaveAsset()
    {
    }
}
