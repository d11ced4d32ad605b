using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// User statics.
/// </summary>
[System.Serializable]
public class UserStatics {
	public int 					totalPlayed;
	public List<ModeStat> 		modeStats = new List<ModeStat>();
	public List<TrackStat> 		trackStats = new List<TrackStat>();
	public StatNode 			allTimeStats = new StatNode();

	/// <summary>
	/// Initializes a new instance of the <see cref="UserStatics"/> class.
	/// </summary>
	public UserStatics() {
		this.modeStats 		= new List<ModeStat>();
		this.trackStats 	= new List<TrackStat>();
		this.allTimeStats 	= new StatNode();
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UserStatics"/> class.
	/// </summary>
	/// <param name="_stats">Clone stats.</param>
	public UserStatics(UserStatics _stats) {
		// Lists are copied, but their ModeStat and TrackStat items are shared with the source.
		this.modeStats 						= new List<ModeStat>(_stats.modeStats);
		this.trackStats 					= new List<TrackStat>(_stats.trackStats);
		// totalDistance is not copied.
		this.allTimeStats.bestDrift 		= _stats.allTimeStats.bestDrift;
		this.allTimeStats.bestTime 			= _stats.allTimeStats.bestTime;
		this.allTimeStats.totalDrift 		= _stats.allTimeStats.totalDrift;
		this.totalPlayed 					= _stats.totalPlayed;
	}

	/// <summary>
	/// Adds to the total rather than setting it; the distance is converted to an int first.
	/// </summary>
	public void SetTotalDistance(float distance){
		allTimeStats.totalDistance += Custom.ToInt32(distance);
	}

	public float GetTotalDistance(){
		return allTimeStats.totalDistance;
	}

	/// <summary>
	/// Gets the total best score.
	/// </summary>
	/// <returns>The best score.</returns>
	/// <param name="missionType">Mission type.</param>
	/// <param name="sceneName">Scene name of the track.</param>
	public float GetBestScore(MissionType missionType, string sceneName){
		// Looks only at the track, not the mode; other types give 0.
		switch (missionType) {
		case MissionType.TimeTrial:	return this.GetBestTime(null, sceneName);
		case MissionType.Drift:		return this.GetBestDrift(null, sceneName);
		default:					return 0;
		}
	}

	public float GetBestScore(ScoreType scoreType, string sceneName){
		switch (scoreType) {
		case ScoreType.TimeTrial:	return this.GetBestTime(null, sceneName);
		case ScoreType.Drift:		return this.GetBestDrift(null, sceneName);
		default:					return 0;
		}
	}

	/// <summary>
	/// Updates the stats.
	/// </summary>
	/// <param name="mode">Mode.</param>
	/// <param name="trackName">Track name.</param>
	/// <param name="results">Results.</param>
	public void UpdateStats(string mode, string trackName, RuntimeStat results){
		this.allTimeStats.SetBestTime(results.bestLapTime);
		this.allTimeStats.SetDrift(results.drift);

		if (mode != null) {
			bool found = false;
			for(int i=0; i<this.modeStats.Count; i++){
				var m = this.modeStats[i];
				if (m.mode == mode) {
					found = true;
					m.stats.SetDrift(results.drift);
					m.stats.SetBestTime(results.bestLapTime);
					break;
				}
			}

			if (!found) {
				ModeStat m = new ModeStat(mode);
				m.stats = new StatNode();
				m.stats.SetDrift(results.drift);
				m.stats.SetBestTime(results.bestLapTime);

				this.modeStats.Add(m);
			}
		}

		if (!string.IsNullOrEmpty(trackName)) {
			bool trackFound = false;
			for (int i = 0; i < this.trackStats.Count; i++) {
				var t = this.trackStats[i];
				if (t.track == trackName) {
					trackFound = true;
					t.stats.SetDrift(results.drift);
					t.stats.SetBestTime(results.bestLapTime);
					break;
				}
			}

			if (!trackFound) {
				TrackStat t = new TrackStat(trackName);
				t.stats = new StatNode();
				t.stats.SetDrift(results.drift);
				t.stats.SetBestTime(results.bestLapTime);

				this.trackStats.Add(t);
			}
		}
	}

	/// <summary>
	/// Gets the best drift.
	/// </summary>
	/// <returns>The best drift.</returns>
	/// <param name="mode">Mode.</param>
	/// <param name="trackName">Track name.</param>
	public float GetBestDrift(System.Type mode = null, string trackName = "") {
		//Get Drift for mode
		if (mode != null) { 
			// Compared with Type.ToString(), so stored mode names must match that text.
			string sMode = mode.ToString();

			for(int i=0; i<this.modeStats.Count; i++){
				var m = this.modeStats[i];
				if (m.mode == sMode) {
					return m.stats.bestDrift;
				}
			}

			//If not founded
			return 0;
		}else if (!string.IsNullOrEmpty(trackName)) { //Get Drift for track
			for(int i=0; i<this.trackStats.Count; i++){
				var t = this.trackStats[i];
				if (t.track == trackName) {
					return t.stats.bestDrift;
				}
			}

			//If not founded
			return 0;
		}else {
			//Return all time best
			return allTimeStats.bestDrift;
		}
	}

	/// <summary>
	/// Gets the best time.
	/// </summary>
	/// <returns>The best time.</returns>
	/// <param name="mode">Mode.</param>
	/// <param name="trackName">Track name.</param>
	public float GetBestTime(System.Type mode = null, string trackName = "") {
		//Get Time for mode
		if (mode != null) { 
			string sMode = mode.ToString();
			
			for(int i=0; i<this.modeStats.Count; i++){
				var m = this.modeStats[i];
				if (m.mode == sMode) {
					return m.stats.bestTime;
				}
			}
			
			//If not founded
			return 0;
		}else if (!string.IsNullOrEmpty(trackName)) { //Get Time for track
			for(int i=0; i<this.trackStats.Count; i++){
				var t = this.trackStats[i];
				if (t.track == trackName) {
					return t.stats.bestTime;
				}
			}
			
			//If not founded
			return 0;
		}else {
			//Return all time best
			return allTimeStats.bestTime;
		}
	}	
}

[System.Serializable]
public class ModeStat {
	public string 	mode;
	public StatNode stats = new StatNode();

	public ModeStat() {}
	public ModeStat(string m_mode) {
		mode = m_mode;
	}
}

[System.Serializable]
public class TrackStat {
	public string 	track;
	public StatNode stats = new StatNode();

	public TrackStat() { }
	public TrackStat(string m_track) {
		track = m_track;
	}

	/// <summary>
	/// Always returns an empty string, whatever the score type.
	/// </summary>
	public string GetScoreStr(ScoreType scoreType){
		return string.Empty;
	}
}

/// <summary>
/// Running totals and bests.
/// </summary>
[System.Serializable]
public class StatNode {
	public float totalDrift;
	public float bestDrift;
	public float bestTime;
	public long  totalDistance;

	public StatNode() {}

	/// <summary>
	/// Accumulates all drift; best is the highest single value.
	/// </summary>
	public void SetDrift(float drift) {
		this.totalDrift += drift;
		this.bestDrift = this.bestDrift < drift ? drift : this.bestDrift;
	}

	/// <summary>
	/// Sets the best time.
	/// </summary>
	/// <param name="time">Time.</param>
	public void SetBestTime(float time) {
		// A time of 0 means no time and is ignored; the lower time is kept.
		if (time == 0) {
			return;
		}

		if (this.bestTime == 0) {
			this.bestTime = time;
		}else{
			this.bestTime = this.bestTime > time ? time : this.bestTime;
		}
	}
}
