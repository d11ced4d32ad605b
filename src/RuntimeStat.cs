/*
 * Holds the player's results for one run and scores them by mission type. Update advances lapTimer
 * and the countdown each frame, and LapFinished folds each lap into bestLapTime. CheckCompleted,
 * CheckCup and SetHiScore judge the totals against the target and cup scores held in the fields.
 * ResultNode separately holds a localize key, score text and points. Reset clears the run totals
 * between attempts.
 */
using System;

public class ResultNode
{
    public string localizeKey;
    public string score;
    public int pts;

    public ResultNode(string _localizeKey, string _score, int _pts)
    {
        localizeKey = _localizeKey;
        score = _score;
        pts = _pts;
    }
}

[Serializable]
public class RuntimeStat
{
    public MissionType missionType;
    public float drift;
    public float runtimeDrift;
    public int perfects;
    public int excellents;
    public int outstandings;
	public bool wonDriftPrize;
	public int crashes;
	public DriftPrizeType driftPrizeType;
	public float rank;
	public float bestLapTime;
	public float lapTimer;
	public float countDownTimer;
	public int totalCheckpoints;
	public CupType cup;
	public float targetScore;
	public float goldCupScore;
	public float silverCupScore;
	public float bronzeCupScore;
	public bool wonCup;
	public int money;
    public bool isHiScore;
	public int cupMoney;
	public int driftMoney;
    public int checkpointMoney;
    public float distance;
    public bool completed;
    
    /// <summary>
    /// Tiers are tested from outstandingLimit down, so a value meeting several limits counts once,
    /// in the first match; a miss clears wonDriftPrize but keeps the last driftPrizeType.
    /// </summary>
    public void CheckDriftPrize()
    {
        if (runtimeDrift >= GameManager.Instance.outstandingLimit)
        {
            outstandings++;
            driftPrizeType = DriftPrizeType.Outstanding;
            wonDriftPrize = true;
        }
        else if (runtimeDrift >= GameManager.Instance.excellentLimit)
        {
            excellents++;
            driftPrizeType = DriftPrizeType.Excellent;
            wonDriftPrize = true;
        }
        else if (runtimeDrift >= GameManager.Instance.perfectLimit)
        {
            perfects++;
            driftPrizeType = DriftPrizeType.Perfect;
            wonDriftPrize = true;
        }
        else
        {
            wonDriftPrize = false;
        }
    }

    /// <summary>
    /// Only matching mission and score types are judged; any other pair leaves isHiScore unchanged.
    /// </summary>
    public void SetHiScore(ScoreType scoreType, float bestScore)
    {
        if (missionType == MissionType.TimeTrial)
        {
            if (scoreType == ScoreType.TimeTrial)
            {
                // For time trials lower is better; a stored best of 0 means none yet, and a lap time
                // of 0 means no lap.
                isHiScore = bestLapTime > 0 && (bestScore == 0 || bestScore > bestLapTime);
            }
        }
        else if (missionType == MissionType.Drift)
        {
            if (scoreType == ScoreType.Drift)
            {
                // Higher drift wins, and a stored best of 0 counts as no best yet.
                isHiScore = (bestScore == 0 || bestScore < drift);
            }
        }
    }

	/// <summary>
	/// A bestLapTime of 0 means no lap yet, so the first lap is taken as is; e.g. a best of 62 and
	/// a lap of 58 give 58. The lap timer then restarts.
	/// </summary>
	public void LapFinished()
    {
		if (bestLapTime != 0)
			bestLapTime = UnityEngine.Mathf.Min(bestLapTime, lapTimer);
		else
			bestLapTime = lapTimer;
		
		lapTimer = 0;
	}

    /// <summary>
    /// Mission types other than TimeTrial, Route and Drift give 0.
    /// </summary>
    public long playerLongScore
    {
        get
        {
            if (missionType == MissionType.TimeTrial)
            {
                return Custom.Time2Long(bestLapTime);
            }
            else if (missionType == MissionType.Route)
            {
                return Custom.ToUInt32(rank);
            }
            else if (missionType == MissionType.Drift)
            {
                return Custom.ToUInt32(drift);
            }

            return 0;
        }
    }

    /// <summary>
    /// Clears run totals only; mission type, target and cup scores, countDownTimer, cup, money and
    /// the drift prize flags keep their values.
    /// </summary>
    public void Reset()
    {
		completed = false;
        drift = 0;
        rank = 0;
        bestLapTime = 0;
        lapTimer = 0;
        wonCup = false;
		totalCheckpoints = 0;
		isHiScore = false;
		driftMoney = 0;
		cupMoney = 0;
        runtimeDrift = 0;
        perfects = 0;
        excellents = 0;
        outstandings = 0;
		checkpointMoney = 0;
        distance = 0;
        crashes = 0;
    }

	/// <summary>
	/// Route needs rank to equal targetScore exactly, TimeTrial a lap no slower than the target,
	/// and Drift at least the target; any other type returns the previous value.
	/// </summary>
	public bool CheckCompleted(){

        if (missionType == MissionType.Route)
        {
            completed = rank == targetScore;
        }
        else if (missionType == MissionType.TimeTrial)
        {
            completed = bestLapTime > 0 && bestLapTime <= targetScore;
        }
        else if (missionType == MissionType.Drift)
        {
            completed = drift >= targetScore;
        }

		return completed;
	}

    /// <summary>
    /// With no recorded lap time, no cup is won for either type. Time trial: a lap of 65 with gold
    /// 60, silver 70 and bronze 80 misses gold and gets silver, and a cup score of 0 skips that
    /// tier. Route: rank must equal a cup score, e.g. rank 2 with gold 1, silver 2 and bronze 3
    /// gives silver.
    /// </summary>
    public void CheckCup()
    {
        if (bestLapTime == 0)
        {
            wonCup = false;
            return;
        }

        if (missionType == MissionType.TimeTrial)
        {
            if (bestLapTime > bronzeCupScore)
            {
                wonCup = false;
                return;
            }
            else
            {
                wonCup = true;

                if (goldCupScore != 0 && bestLapTime <= goldCupScore)
                    cup = CupType.Gold;
                else if (silverCupScore != 0 && bestLapTime <= silverCupScore)
                    cup = CupType.Silver;
                else if (bronzeCupScore != 0 && bestLapTime <= bronzeCupScore)
                    cup = CupType.Bronz;
            }
        }
        else if (missionType == MissionType.Route)
        {
            if (rank > bronzeCupScore)
            {
                wonCup = false;
                return;
            }
            else
            {
                wonCup = true;

                if (rank == goldCupScore)
                    cup = CupType.Gold;
                else if (rank == silverCupScore)
                    cup = CupType.Silver;
                else if (rank == bronzeCupScore)
                    cup = CupType.Bronz;
            }
        }
    }
		
	/// <summary>
	/// The countdown stops once at or below 0 and can end slightly negative; e.g. 0.01 left with a
	/// 0.016 frame leaves -0.006.
	/// </summary>
	public void Update(){
		lapTimer += UnityEngine.Time.deltaTime;

		if (countDownTimer > 0)
			countDownTimer -= UnityEngine.Time.deltaTime;

	}

	public string BestTime{
		get { return Custom.Time2String(bestLapTime); }
	}

	public string Timer{
		get { return Custom.Time2String(lapTimer); }
	}

	public string Rank{
		get { return Custom.ToRank(rank); }
	}

    public string Drift
    {
        get { return Custom.ToHit(drift); }
    }

	public string Checkpoints{
		get { return Custom.ToCurrency(totalCheckpoints); }
	}

	public override string ToString(){
        if (missionType == MissionType.TimeTrial)
        {
            return BestTime;
        }
        else if (missionType == MissionType.Route)
        {
            return Rank;
        }
        else if (missionType == MissionType.Drift)
        {
            return Drift;
        }

        return string.Empty;
	}

    /// <summary>
    /// Raw value behind ToString, chosen by the same mission type; 0 for other types.
    /// </summary>
    public float score
    {
        get
        {
            if (missionType == MissionType.TimeTrial)
            {
                return bestLapTime;
            }
            else if (missionType == MissionType.Route)
            {
                return rank;
            }
            else if (missionType == MissionType.Drift)
            {
                return drift;
            }

            return 0;
        }
    }

	/// <summary>
	/// wonCup is checked because cup is not cleared by Reset and may hold an earlier result.
	/// </summary>
	public bool WonGoldCup{
		get { return wonCup && cup == CupType.Gold; }
	}

	public bool WonSilverCup{
		get { return wonCup && cup == CupType.Silver; }
	}

	public bool WonBronzeCup{
		get { return wonCup && cup == CupType.Bronz; }
	}
}
