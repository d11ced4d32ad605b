/*
 * Stores the achievement list as a Unity asset and builds a lookup of achievements by id. Init
 * clears the completion flags on every achievement and its conditions, then indexes each
 * achievement in achievementById. AddAchievementIfNotExist appends an achievement only when no
 * listed achievement has the same achievementId.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Achievements", menuName = "Achievements Database", order = 3)]
public class AchievementsDB : ScriptableObject
{
    public List<Achievement> achievements = new List<Achievement>();

    public Dictionary<string, Achievement> achievementById = new Dictionary<string, Achievement>();

    public void Init()
    {
        for (int x = 0; x < achievements.Count; x++)
        {
            Achievement _achievement = achievements[x];

            _achievement.completed = false;

            for (int y = 0; y < _achievement.conditions.Count; y++)
            {
                AchieveCondition _condition = _achievement.conditions[y];
                _condition.completed = false;
            }
            
            // achievementId is overwritten with androidId before indexing, so the dictionary key
            // is the androidId value.
            _achievement.achievementId = _achievement.androidId;

            // When ids repeat, the first achievement is indexed and later ones stay in the list
            // only. The dictionary is not cleared, so entries from an earlier Init call remain.
            if (!achievementById.ContainsKey(_achievement.achievementId))
            {
                achievementById.Add(_achievement.achievementId, _achievement);
            }
        }
    }

    public void AddAchievementIfNotExist(Achievement achievement)
    {
        for (int x = 0; x < achievements.Count; x++)
        {
            Achievement _achievement = achievements[x];
            // Matching uses achievementId only, and this method adds nothing to achievementById.
            if (_achievement.achievementId == achievement.achievementId)
            {
                return;
            }
        }
        Custom.DebugLog("BAŞARIM DB YE EKLENECEK: " + achievement.title, Custom.DebugType.GameServices);
        achievements.Add(achievement);
    }
}
