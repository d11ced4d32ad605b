/*
 * Holds the settings a race session runs with: the ModeCore rules and a LevelValues with laps,
 * countdown, mission type and cup thresholds, plus optional licence, course, career ids and replay
 * data. Each constructor fills these from one source: a licence course, a track, a career event,
 * ready-made LevelValues or a replay. Cup scores come from the course or track, while cup money
 * and the money caps come from the ModeCore. SelectCourse later moves an existing licence mode to
 * another course.
 */
using UnityEngine;
using System;

[Serializable]
public class Mode
{
    /// <summary>
    /// Leaves every property unset; Special and Online use this.
    /// </summary>
    public Mode()
    {
    }

    /// <summary>
    /// Licence course: always one lap with no countdown; the mission type is not set here.
    /// </summary>
    public Mode(ModeCore m_core, License m_license, LicenseCourse m_course)
    {
        replayData = m_course.replayData;
        levelValues = new LevelValues();
        levelValues.sceneName = m_license.sceneName;
        levelValues.laps = 1;
        levelValues.countDownTimer = 0;
        levelValues.goldCup = new ScoreMoney(m_course.goldCupScore, m_core.goldCupMoney);
        levelValues.silverCup = new ScoreMoney(m_course.silverCupScore, m_core.silverCupMoney);
        levelValues.bronzeCup = new ScoreMoney(m_course.bronzeCupScore, m_core.bronzeCupMoney);
        modeCore = m_core;
        levelValues.modeMaxMoney = modeCore.modeMaxMoney;
        levelValues.modDriftParaCarpan = modeCore.modDriftParaCarpan;
        currentLicense = m_license;
        currentCourse = m_course;
    }

    /// <summary>
    /// Only levelValues is set; modeCore stays unset.
    /// </summary>
    public Mode(LevelValues m_levelVals)
    {
        levelValues = m_levelVals;
    }

    public Mode(ModeCore _modeCore)
    {
        modeCore = _modeCore;
    }

    /// <summary>
    /// Track: Arena cores give Drift missions and all others TimeTrial; the countdown comes from
    /// the core's entry for this track and is left unchanged when there is none.
    /// </summary>
    public Mode(Track m_track, ModeCore _modeCore)
    {
        levelValues = new LevelValues();

        if (_modeCore.modeType.Type == typeof(Arena))
        {
            levelValues.missionType = MissionType.Drift;
        }
        else
        {
            levelValues.missionType = MissionType.TimeTrial;
        }

        levelValues.laps = 1;

        var trackInfo = _modeCore.FindTrackInfo(m_track);

        if (trackInfo != null)
        {
            levelValues.countDownTimer = trackInfo.startTime;
        }

        levelValues.sceneName = m_track.sceneName;
        levelValues.goldCup = new ScoreMoney(m_track.goldCupScore, _modeCore.goldCupMoney);
        levelValues.silverCup = new ScoreMoney(m_track.silverCupScore, _modeCore.silverCupMoney);
        levelValues.bronzeCup = new ScoreMoney(m_track.bronzeCupScore, _modeCore.bronzeCupMoney);
        levelValues.modeMaxMoney = _modeCore.modeMaxMoney;
        levelValues.modDriftParaCarpan = _modeCore.modDriftParaCarpan;

        modeCore = _modeCore;
    }

    public Mode(LevelValues m_levelValues, ModeCore m_modeCore)
    {
        levelValues = m_levelValues;
        modeCore = m_modeCore;
    }

    /// <summary>
    /// Career event: levelValues comes from the event, then the countdown is set to 0, the mission
    /// to Classic and the money caps are applied from the core; laps and cups stay as the event
    /// defined them.
    /// </summary>
    public Mode(CareerEvent e, ModeCore m_core)
    {
        careerSeasonId = e.seasonId;
        careerEventId = e.id;
        levelValues = e.levelValues;
        levelValues.countDownTimer = 0;
        levelValues.missionType = MissionType.Classic;
        levelValues.modeMaxMoney = m_core.modeMaxMoney;
        levelValues.modDriftParaCarpan = m_core.modDriftParaCarpan;
        modeCore = m_core;
    }

    public Mode(ReplayData _repData)
    {
        replayData = _repData;
    }

    public virtual ModeCore modeCore { get; set; }
    public virtual LevelValues levelValues { get; set; }
    public virtual string careerSeasonId { get; set; }
    public virtual string careerEventId { get; set; }

    public virtual string levelScore { get; set; }

    public virtual ReplayData replayData { get; set; }

    public virtual License currentLicense { get; set; }
    public virtual LicenseCourse currentCourse { get; set; }

    /// <summary>
    /// Moves a licence mode to another course: the replay and cup scores come from the course and
    /// the money from the current modeCore, with TimeTrial, one lap and no countdown. levelValues
    /// and modeCore must already be set, as the licence constructor leaves them.
    /// </summary>
    public void SelectCourse(LicenseCourse m_course)
    {
        currentCourse = m_course;
        replayData = m_course.replayData;
        levelValues.missionType = MissionType.TimeTrial;
        levelValues.laps = 1;
        levelValues.countDownTimer = 0;
        levelValues.goldCup = new ScoreMoney(currentCourse.goldCupScore, modeCore.goldCupMoney);
        levelValues.silverCup = new ScoreMoney(currentCourse.silverCupScore, modeCore.silverCupMoney);
        levelValues.bronzeCup = new ScoreMoney(currentCourse.bronzeCupScore, modeCore.bronzeCupMoney);
        levelValues.modeMaxMoney = modeCore.modeMaxMoney;
        levelValues.modDriftParaCarpan = modeCore.modDriftParaCarpan;
    }
}
