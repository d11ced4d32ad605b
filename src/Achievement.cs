using UnityEngine;
using System;
using System.Collections.Generic;
using TypeReferences;

/// <summary>
/// Achievement.
/// </summary>
[System.Serializable]
public class Achievement {
	public string title;
	public string androidId;
	public string iosId;
	public int gsId;

	public string description;
	public string unachievedDescription;
	public DateTime lastReportedDate;

	//For anything solid all condition need to be completed. For checking streaks etc we may want to set it false. E.g. "Play 5 consecutive days"

	[ClassExtends(typeof(Mode))]	public ClassTypeReference mode;
	public bool completed;
	public SocialPlatform socialPlatform;
	public List<AchieveCondition> conditions;
	/// <summary>
	/// When false, conditions need not all be met, e.g. for streaks such as consecutive play days.
	/// </summary>
	public bool allCond;

	[SerializeField] public UIAtlas atlas;
	[SerializeField] public string spritename;
	[HideInInspector] public string achievementId;

	public Achievement() {
		this.completed = false;
		this.socialPlatform = SocialPlatform.Both;
		this.conditions = new List<AchieveCondition>();
	}

	/// <summary>
	/// Ids, conditions, mode and sprite are left untouched.
	/// </summary>
	public void Copy(Achievement obj){
		this.title = obj.title;
		this.description = obj.description;
		this.completed = obj.completed;
		this.lastReportedDate = obj.lastReportedDate;
		this.unachievedDescription = obj.unachievedDescription;
		this.socialPlatform = obj.socialPlatform;
	}

	/// <summary>
	/// With allCond every condition must be completed; without it one completed condition is enough.
	/// </summary>
	public bool IsOk(){
		for (int i = 0; i < this.conditions.Count; i++) {
			if (this.conditions[i].completed != this.allCond) {
				return !this.allCond;
			}
		}
		return this.allCond;
	}

}
