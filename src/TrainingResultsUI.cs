/*
 * Reveals a training result step by step through a coroutine each time the panel is enabled. It
 * hides the high-score banner and cup icons, then fills the drift and time scores with their money
 * and lights the cups LevelManager reports as won. After a one-second pause, a high score gets its
 * own delay, label tween, banner and sound. The total money appears last.
 */
using UnityEngine;
using System.Collections;

public class TrainingResultsUI : MonoBehaviour {
    [SerializeField] private GameObject hiScore;
    [SerializeField] private UILabel scoreLabel;

    [SerializeField] private UILabel timeScore;
    [SerializeField] private UILabel driftScore;

    [SerializeField] private UILabel timeMoney;
    [SerializeField] private UILabel driftMoney;

    [SerializeField] private CountToValue totalMoney;

    [SerializeField] private GameObject replayButton;

    [SerializeField] private GameObject gold;
    [SerializeField] private GameObject silver;
    [SerializeField] private GameObject bronze;

    private bool isFirst = true;
	
	private void OnEnable () {
        // Unity stops this coroutine when the object is disabled, so each enable replays the
        // reveal from the top.
        StartCoroutine(Sonuc());
    }

    private IEnumerator Sonuc(){
        replayButton.SetActive(LevelManager.Instance.replayExists);
        hiScore.SetActive(false);

        gold.SetActive(false);
        silver.SetActive(false);
        bronze.SetActive(false);

        driftScore.text = LevelManager.Instance.stat.Drift;
        timeScore.text = LevelManager.Instance.stat.BestTime;

        driftMoney.text = Custom.ToCurrency(LevelManager.Instance.stat.driftMoney);
        timeMoney.text = Custom.ToCurrency(LevelManager.Instance.stat.cupMoney);

        scoreLabel.text = LevelManager.Instance.stat.ToString();

        gold.SetActive(LevelManager.Instance.wonGoldCup);
        silver.SetActive(LevelManager.Instance.wonSilverCup);
        bronze.SetActive(LevelManager.Instance.wonBronzeCup);

        // A high score adds 1.5 seconds on top of this pause, so the money count starts after 1
        // second normally and after 2.5 seconds on a high score.
        yield return Yielders.Get(1f);
        if (LevelManager.Instance.stat.isHiScore) {
            yield return Yielders.Get(0.5f);
            scoreLabel.GetComponent<PositionTweener>().Tween();
            hiScore.SetActive(true);
            AudioController.Instance.HiScore(true);
            yield return Yielders.Get(1f);
        }

        // Only the first run animates the total, over 0.4 seconds. Later runs jump straight to
        // stat.money.
        if (isFirst) {
            totalMoney.StartCounting(LevelManager.Instance.stat.money, 0.4f, Custom.ToCurrency);
        }
        else {
            totalMoney.SetValue(LevelManager.Instance.stat.money, Custom.ToCurrency);
        }
        isFirst = false;
    }
   
}
