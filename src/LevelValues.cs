/*
 * Serializable per-level settings with cup lookups; the constructor starts each level at one lap,
 * multiplier 1, no countdown and an empty scene name.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LevelValues{

    public MissionType missionType;
    public string sceneName;
    public int laps;
    public float countDownTimer;
    public int modeMaxMoney;
    public List<VehicleAIObj> ais = new List<VehicleAIObj>();
    public float modDriftParaCarpan = 1f;
    public ScoreMoney goldCup = new ScoreMoney();
    public ScoreMoney silverCup = new ScoreMoney();
    public ScoreMoney bronzeCup = new ScoreMoney();

    public LevelValues()
    {
        modDriftParaCarpan = 1;
        laps = 1;
        countDownTimer = 0;
        sceneName = string.Empty;
    }

    /// <summary>
    /// Any cup other than Gold or Silver yields the bronze money.
    /// </summary>
    public int GetCupMoney(CupType cup)
    {
        if (cup == CupType.Gold)
            return goldCup.money;

        else if (cup == CupType.Silver)
            return silverCup.money;

        else
            return bronzeCup.money;
    }

    /// <summary>
    /// Route missions target the value 1; every other type targets the bronze cup score.
    /// </summary>
    public float GetTargetScore()
    {
        if (missionType == MissionType.Route)
            return 1;
        else
            return bronzeCup.score;
    }
}
