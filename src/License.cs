/*
 * Defines a license as static data: its vehicle class and a list of courses. Each course carries
 * cup score thresholds, AI opponents and recorded replay data. ReplayData holds a list of
 * snapshots alongside a list of times, and each Snapshot stores one frame of vehicle state and
 * input.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class License {
	public string id;
	public string licenseName;
	public string sceneName;
	public string vehicleId;
	public VehicleClass vehicleClass;

	public GameObject bonusVehicle;

	public List<LicenseCourse> courses = new List<LicenseCourse>();
	public Color iconColor = new Color(1,1,1,1);

	public UIAtlas atlas;
	public string spritename;

	public bool completed;

	public License(VehicleClass _class) {
		this.vehicleClass = _class;
	}

	public License() {
		this.completed = false;
	}

	/// <summary>
	/// Searches by each course's own index field, not by list position. It returns the first match,
	/// or null when no course matches.
	/// </summary>
	public LicenseCourse GetCourseByInd(int m_ind){
		for (int i = 0; i < this.courses.Count; i++) {
			if (this.courses[i].index == m_ind) {
				return this.courses[i];
			}
		}

		return null;
	}
}

[System.Serializable]
public class LicenseCourse {
	public int index;
	public string vehicleId;
	public string title;
	public string description;
	public float goldCupScore;
	public float silverCupScore;
	public float bronzeCupScore;

	public bool completed;

	public LicenseMissionType missionType;
	public List<LicenseAI> ais = new List<LicenseAI>();
	public ReplayData replayData = new ReplayData();

	public LicenseCourse(LicenseMissionType m_mission, ReplayData m_data){
		this.missionType = m_mission;
		this.replayData = m_data;
	}
}

[System.Serializable]
public class LicenseAI {
	public VehicleAIObj aiObj;
	public ReplayData replayData;
}

[System.Serializable]
public struct ReplayData {
	public List<Snapshot> snapshots;
	public List<float> times;

	public ReplayData(List<Snapshot> _snapshots, List<float> _times) {
		snapshots 					= _snapshots;
		times 						= _times;
	}

	/// <summary>
	/// Copies both lists into new List instances, so later adds to the copy leave the source
	/// unchanged. It throws if either source list is null.
	/// </summary>
	public ReplayData(ReplayData copy) {
		this.snapshots 					= new List<Snapshot>(copy.snapshots);
		this.times 						= new List<float>(copy.times);
	}

	/// <summary>
	/// Returns false for a null or empty snapshot list. The times list is not checked.
	/// </summary>
	public bool exists {
		get {
			if (this.snapshots == null) {
				return false;
			}

			return this.snapshots.Count != 0;
		}
	}
}

[System.Serializable]
public struct Snapshot {
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 velocity;
	public Vector3 angularVelocity;
	
	public bool refreshed;
	public bool gasPressed;
	public bool footbrakePressed;
	public bool handbrakePressed;
	public float steering;

	/// <summary>
	/// A snapshot counts as present only when its position isn't the origin, so a default-valued
	/// struct reads as absent.
	/// </summary>
	public bool exists {
		get {
			return position != Vector3.zero;
		}
	}
}
