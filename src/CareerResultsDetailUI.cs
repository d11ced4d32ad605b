/*
 * Fills the career result panel from LevelManager's current stat on every enable. The time label
 * gets the best time only when the level was completed, and otherwise a zero time. The rank text
 * is copied into both the success and failed score labels, and only the matching group is shown.
 */
using UnityEngine;

public class CareerResultsDetailUI : MonoBehaviour {
    [SerializeField] private UILabel time;
    [SerializeField] private UILabel rank;
    [SerializeField] private UILabel hits;
    [SerializeField] private UILabel failedScore;
    [SerializeField] private UILabel successScore;
    [SerializeField] private GameObject success;
    [SerializeField] private GameObject failed;
    [SerializeField] private CountToValue money;
    private bool isFirst = true;
	
	private void OnEnable() {
        bool isCompleted = LevelManager.Instance.stat.completed;
        time.text = isCompleted ? LevelManager.Instance.stat.BestTime : Custom.Time2String(0);
        rank.text = LevelManager.Instance.stat.Rank;
        hits.text = LevelManager.Instance.stat.Drift;
        successScore.text = failedScore.text = rank.text;


        success.SetActive(isCompleted);
        failed.SetActive(!isCompleted);
        // The first enable counts the money up to levelMoney over one second. Every later enable
        // shows stat.money at once, so reopening the panel does not replay the count.
        if (isFirst) {
            money.StartCounting(LevelManager.Instance.levelMoney, 1f, Custom.ToCurrency);
        }
        else {
            money.SetValue(LevelManager.Instance.stat.money, Custom.ToCurrency);
        }
        isFirst = false;
    }
}
