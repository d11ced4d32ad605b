/*
 * Fills the race HUD labels from LevelManager. One second after enable it sets every label once,
 * including best score and cup targets. After that, Update refreshes the changing values each
 * frame while the level is in its playing state. Every setter skips a label that is not assigned,
 * so one component serves layouts that show only some labels. The total drift label pulses through
 * its scale and color tweeners whenever its value changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class HUDText : MonoBehaviour {
	
	// Rank
	[SerializeField] UILabel rank;

	// Total Rank
	[SerializeField] UILabel totalRank;

	// Total Time
	[SerializeField] UILabel totalTime;

	// Best Score
	[SerializeField] UILabel bestScore;

	// Gold Cup
	[SerializeField] UILabel goldCupScore;

	// Silver Cup
	[SerializeField] UILabel silverCupScore;

	// Bronze Cup
	[SerializeField] UILabel bronzeCupScore;

	[Space (10)]
	[Header ("--- ARENA ---")]
	[SerializeField] UILabel totalDrift;
	[SerializeField] UILabel countDownTimer;
	[SerializeField] UILabel checkpoint;

	ScaleTweener totalDriftScaleEffect;
	ColorTweener totalDriftColorEffect;
	float prevDrift;

	void OnEnable () {
		StartCoroutine (Init ());
	}

	/// <summary>
	/// Values are read one second after enable. The best score, cup targets and total rank are set
	/// only here, never in Update.
	/// </summary>
	IEnumerator Init () {
		yield return Yielders.Get (1);

		// A current rank of 0 is shown as the total rank, so rank 0 of 8 reads as 8. Update does
		// not apply this fallback.
		SetRank (LevelManager.Instance.currentRank == 0 ? LevelManager.Instance.totalRank : LevelManager.Instance.currentRank);
		SetTotalRank (LevelManager.Instance.totalRank);
		SetTotalTime (LevelManager.Instance.totalTime);

		ScoreType scoreType = ScoreType.TimeTrial;
		// Only drift missions read the drift record. Every other mission reads the time-trial
		// record for the current track's scene name.
		if (LevelManager.Instance.missionType == MissionType.Drift) {
			scoreType = ScoreType.Drift;
		}

		SetBestScore (LevelManager.Instance.missionType, GameManager.Instance.statics.GetBestScore (scoreType, GameManager.Instance.currentTrack.sceneName));
		SetTotalDrift (LevelManager.Instance.totalDrift);

		// The tweeners are fetched after SetTotalDrift has already run once; until then it sets
		// only the text.
		if (totalDrift != null) {
			totalDriftScaleEffect = totalDrift.GetComponent<ScaleTweener> ();
			totalDriftColorEffect = totalDrift.GetComponent<ColorTweener> ();
		}

		SetCup (CupType.Gold, LevelManager.Instance.missionType, LevelManager.Instance.goldScore);
		SetCup (CupType.Silver, LevelManager.Instance.missionType, LevelManager.Instance.silverScore);
		SetCup (CupType.Bronz, LevelManager.Instance.missionType, LevelManager.Instance.bronzeScore);

		SetCountDownTimer (LevelManager.Instance.countDownTimer);
		SetCheckpoint (LevelManager.Instance.totalCheckpoints);
	}

	void Update () {
		if (LevelManager.Instance == null) { return; }
		if (!LevelManager.Instance.isPlayingState) { return; }

		SetRank (LevelManager.Instance.currentRank);
		SetTotalTime (LevelManager.Instance.totalTime);
		SetCountDownTimer (LevelManager.Instance.countDownTimer);
		SetCheckpoint (LevelManager.Instance.totalCheckpoints);
		SetTotalDrift (LevelManager.Instance.totalDrift);
	}

	void SetRank (float pos) {
		if (rank != null) {
			rank.text = pos.ToString (false, false);
		}
	}

	void SetTotalRank (int total) {
		if (totalRank != null) {
			totalRank.text = total.ToString (false, false);
		}
	}

	void SetTotalTime (float time) {
		if (totalTime != null) {
			totalTime.text = Custom.Time2String (time);
		}
	}

	void SetBestScore (MissionType missionType, float score) {
		if (bestScore != null) {
			// TimeTrial and Classic show a time and Drift shows a hit value. Any other mission
			// type leaves the label unchanged.
			switch (missionType) {
				case MissionType.TimeTrial:
					bestScore.text = Custom.Time2String (score);
					break;
				case MissionType.Classic:
					bestScore.text = Custom.Time2String (score);
					break;
				case MissionType.Drift:
					bestScore.text = Custom.ToHit (score);
					break;
			}
		}
	}

	void SetCountDownTimer (float m_time) {
		if (countDownTimer != null) {
			// This is format item 0 with the custom pattern 000, so the value is rounded and
			// padded to three digits: 7.6 shows as 008 and 125.2 as 125.
			countDownTimer.text = string.Format ("{00:000}", m_time);
		}
	}

	void SetCheckpoint (int count) {
		if (checkpoint != null) {
			checkpoint.text = count.ToString (false, false);
		}
	}

	void SetTotalDrift (float drift) {
		if (totalDrift != null) {

			totalDrift.text = Custom.ToHit (drift).ToUpper ();

			// The tweens fire only on a change. Going from 120 to 150 plays them once, and a later
			// frame still at 150 does not. Since prevDrift starts at 0, the first nonzero value
			// after the tweeners are fetched also triggers them.
			if (drift != prevDrift && totalDriftScaleEffect != null) {
				totalDriftScaleEffect.Tween (false);
				totalDriftColorEffect.Tween ();
			}


			prevDrift = drift;
		}
	}

	void SetCup (CupType cup, MissionType missionType, float score) {
		string scoreTime = string.Empty;

		// TimeTrial cups show times and Drift cups show currency. For other mission types
		// scoreTime stays at its initial value, so the cup label is cleared.
		switch (missionType) {
			case MissionType.TimeTrial:
				scoreTime = Custom.Time2String (score);
				break;
			case MissionType.Drift:
				scoreTime = score.ToCurrency ();
				break;
		}

		// Each call writes only the label that matches its cup type.
		if (cup == CupType.Gold && goldCupScore != null) {
			goldCupScore.text = scoreTime;
		} else if (cup == CupType.Silver && silverCupScore != null) {
			silverCupScore.text = scoreTime;
		} else if (cup == CupType.Bronz && bronzeCupScore != null) {
			bronzeCupScore.text = scoreTime;
		}
	}
}
