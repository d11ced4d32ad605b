/*
 * Holds a user's synced game state: profile, finance, completed events per season, event ranks,
 * license progress per vehicle class, the vehicle inventory and stats. Each member starts as a
 * new, empty instance rather than null. UserLicense keeps one result per course index. Each
 * UserLicenseCourse records a score and the cups won.
 */
using UnityEngine;

using System.Collections.Generic;

[System.Serializable]
public class RemoteUser {
	public bool isDifferent;

	public UserProfile profile = new UserProfile();
	public UserFinance finance = new UserFinance();

	public List<UserEvent> events = new List<UserEvent>();
	public List<UserEventRank> eventRanks = new List<UserEventRank>();
	public Dictionary<VehicleClass, UserLicense> userLicenses = new Dictionary<VehicleClass, UserLicense>();

	public VehicleInventory vehicleInventory = new VehicleInventory();
	public UserStatics statics = new UserStatics();

	public RemoteUser() {}
}

/// <summary>
/// User event.
/// </summary>
public class UserEvent {
	public string seasonId;
	public List<string> events = new List<string>();

	public bool IsEventCompleted(string eventId){
		return this.events.Contains(eventId);
	}

	/// <summary>
	/// Adds the id only when it isn't already listed, so each event id appears at most once.
	/// </summary>
	public void CompleteEvent(string eventId){
		if (!IsEventCompleted(eventId)) {
			this.events.Add(eventId);
		}
	}
}

[System.Serializable]
public class UserEventRank {
	public string eventId;
	public int rank;

	public UserEventRank() {}

	public UserEventRank(string m_eventId, int m_rank) {
		this.eventId 	= m_eventId;
		this.rank 		= m_rank;
	}
}

[System.Serializable]
public class UserFinance{
	public int money;
	public int gold;	

	public UserFinance(){
	}

	public UserFinance(int _defaultMoney, int _defaultGold){
		this.money 	= _defaultMoney;
		this.gold	= _defaultGold;
	}

	/// <summary>
	/// Gold prices are checked against gold, and every other price type against money. Equal
	/// amounts pass: gold 10 against a price of 10 returns true.
	/// </summary>
	public bool HasAmount(PriceType _type, int _price){
		if (_type.Equals(PriceType.Gold)) {
			return this.gold >= _price;
		}

		return this.money >= _price;
	}
}

[System.Serializable]
public class UserHiScore {
	public string sceneName;
	public ScoreType scoreType;
	public long score;

	public UserHiScore(){}

	public UserHiScore(string _sceneName, ScoreType _scoreType, long _score){
		this.sceneName 	= _sceneName;
		this.scoreType	= _scoreType;
		this.score		= _score;
	}
}

[System.Serializable]
public class UserLicense {
	[SerializeField] public VehicleClass vehicleClass;
	[SerializeField] public bool completed;
	[SerializeField] public List<UserLicenseCourse> courses = new List<UserLicenseCourse>();

	public UserLicense() {
		this.completed = false;
	}

	public UserLicense(VehicleClass m_vehicleClass) {
		this.vehicleClass = m_vehicleClass;
		this.completed = false;
	}

	/// <summary>
	/// Returns the number of stored course records. IsCourseCompleted treats every stored record as
	/// a completed course.
	/// </summary>
	public int completedCourseCount(){
		return this.courses.Count;
	}

	/// <summary>
	/// Skips a course whose index is already stored, so each index appears once. An existing record
	/// is left unchanged here; UpdateCourse changes it.
	/// </summary>
	public void AddCourse(UserLicenseCourse course){
		bool found = false;
		for (int i = 0; i < this.courses.Count; i++) {
			found = (this.courses[i].index == course.index);
			if (found) {
				break;
			}
		}

		if (!found) {
			this.courses.Add(course);
		}
	}

	/// <summary>
	/// Sets and returns completed by exact count equality. With 5 required and 5 stored it is true;
	/// with 4 stored it is false. A later call with different counts sets it back to false.
	/// </summary>
	public bool CheckCompleted(int courseCount){
		this.completed = (courseCount == this.courses.Count);
		return this.completed;
	}

	/// <summary>
	/// Returns the record added last, which is not necessarily the one with the highest index.
	/// </summary>
	public UserLicenseCourse GetLastCourse(){
		if (this.courses.Count == 0) {
			return null;
		}else {
			return this.courses[this.courses.Count - 1];
		}
	}

	public UserLicenseCourse FindCourseByInd(int ind){
		for(int i =0; i < this.courses.Count; i++){
			if (this.courses[i].index == ind) {
				return this.courses[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Overwrites the score and cups of the record with the matching index when the new score is
	/// lower. It also overwrites them when the new record's best cup has a lower enum value.
	/// Nothing is added when no index matches.
	/// </summary>
	public void UpdateCourse(UserLicenseCourse m_course){
		for(int i =0; i < this.courses.Count; i++){
			if (this.courses[i].index == m_course.index) {
				if (m_course.score < this.courses[i].score || m_course.FindBestCup() < this.courses[i].FindBestCup()) {
					this.courses[i].score = m_course.score;
					this.courses[i].cups = m_course.cups;
				}
				break;
			}
		}
	}

	public bool IsCourseCompleted(int ind){
		var course = this.FindCourseByInd(ind);
		return course != null;
	}

	/// <summary>
	/// Returns 0 when no record exists, the same as a stored score of 0.
	/// </summary>
	public float GetCourseScore(int courseInd){
		var userCourse = this.FindCourseByInd(courseInd);
		if (userCourse == null) {
			return 0;
		}

		return userCourse.score;
	}

	/// <summary>
	/// Looks only at the first record with the given index, and returns false when there is none.
	/// </summary>
	public bool CourseContainsCup(int courseInd, CupType cup){
		for(int i=0; i < this.courses.Count; i++){
			if (this.courses[i].index == courseInd) {
				return courses[i].cups.Contains(cup);
			}
		}
		return false;
	}
}

[System.Serializable]
public class UserLicenseCourse {
	public int index;
	public float score;
	public List<CupType> cups = new List<CupType>();

	/// <summary>
	/// The cup is added only when m_wonCup is true; otherwise cups stays empty.
	/// </summary>
	public UserLicenseCourse(int m_index, float m_score, CupType m_cup, bool m_wonCup ) {
		this.index = m_index;
		this.score = m_score;

		if (m_wonCup && !cups.Contains(m_cup)) {
			cups.Add(m_cup);
		}
	}

	//For unity serializer
	public UserLicenseCourse(){}

	/// <summary>
	/// Checks Gold, then Silver. Any other case, including an empty cups list, returns Bronz.
	/// </summary>
	public CupType FindBestCup(){
		if (cups.Contains(CupType.Gold)) {
			return CupType.Gold;
		}else if(cups.Contains(CupType.Silver)){
			return CupType.Silver;
		}else{
			return CupType.Bronz;
		}
	}
}
