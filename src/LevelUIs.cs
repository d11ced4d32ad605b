/*
 * The level's UI panels and their switching; LevelManager derives from it and drives it through the
 * level states. InitUI hides every panel, ShowCounter starts the countdown with the in-race panel
 * (or the replay panel for a replay or demo), TimeUp offers a continue, GameOver shows the results
 * panel of the mode, and SetCtrl lays out the touch controls for the chosen control scheme. It
 * declares no Unity messages, so LevelManager's own Awake, OnEnable and Update stay in charge.
 */
using UnityEngine;

public class LevelUIs : MonoBehaviour
{
	[Header("===== LEVEL UI =====================================================================")]
	public GameObject ingamePanel;
	public GameObject arenaHUD;
	public DriftPanelUI driftUI;
	public GameObject wrongWay;
	public CounterUI counter;
	public ReplayStateUI replayUI;
	public OnPauseUI pauseUI;
	public LicenseUIManager licenseUIManager;

	[Space(5)]
	[Header("____ TIME UP ______________________________________________________________________")]
	public GameObject timeUpPanel;
	public GameObject watchAdButton;
	public TryAgainCounter tryAgainCounter;
	public TryAgainPriceUI tryAgainPrice;
	[HideInInspector]
	public bool timeUp;

	[Space(5)]
	[Header("____ RESULTS ______________________________________________________________________")]
	public GameObject gameOverPanel;
	public TrainingResultsUI trainingResults;
	public CareerResultsDetailUI careerResults;

	[Space(5)]
	[Header("____ SIGNS ________________________________________________________________________")]
	public GameObject easyLeft;
	public GameObject mediumLeft;
	public GameObject hardLeft;
	public GameObject easyRight;
	public GameObject mediumRight;
	public GameObject hardRight;

	[Space(5)]
	[Header("____ TOUCH CONTROLS _______________________________________________________________")]
	public GameObject gasButton;
	public GameObject brakeButton;
	public GameObject brakeButton2;
	public GameObject handbrakeButton;
	public GameObject steerLeftButton;
	public GameObject steerRightButton;

	private bool isReplay;

	/// <summary>
	/// Runs from LevelManager.Awake before the mode is prepared: every panel starts hidden, the
	/// arena HUD (radar, countdown, checkpoints) is kept only for Arena, and the touch controls are
	/// laid out.
	/// </summary>
	public void InitUI()
	{
		timeUp = false;
		counter.gameObject.SetActive(false);
		IngamePanelActive(false);
		pauseUI.gameObject.SetActive(false);
		timeUpPanel.SetActive(false);
		gameOverPanel.SetActive(false);
		wrongWay.SetActive(false);
		arenaHUD.SetActive(GameManager.Instance.currentGameMode == typeof(Arena));
		SetCtrl();
	}

	/// <summary>
	/// The run's panel: the in-race panel when playing, the replay panel for a replay or demo.
	/// </summary>
	public void IngamePanelActive(bool active)
	{
		ingamePanel.SetActive(active && !isReplay);
		replayUI.gameObject.SetActive(active && isReplay);
	}

	/// <summary>
	/// Enabling CounterUI starts its countdown, which sets the level to Started at the end. Any
	/// results panel still shown from the last run is hidden.
	/// </summary>
	public void ShowCounter(bool replay)
	{
		isReplay = replay;
		gameOverPanel.SetActive(false);
		IngamePanelActive(true);
		counter.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows or hides the continue offer. It offers the rewarded video when one can be shown, and
	/// otherwise the paid continue at once.
	/// </summary>
	public void TimeUp(bool isTimeUp)
	{
		timeUp = isTimeUp;
		timeUpPanel.SetActive(isTimeUp);
		if (isTimeUp)
		{
			bool adReady = AdManager.Instance != null && AdManager.Instance.willShowRewardedVideo;
			watchAdButton.SetActive(adReady);
			tryAgainPrice.gameObject.SetActive(!adReady);
		}
	}

	/// <summary>
	/// The video could not be shown: the offer turns to a paid continue, and the counter starts
	/// again so the player has the full time to decide.
	/// </summary>
	public void ChangeTryAgainPurchaseMode()
	{
		watchAdButton.SetActive(false);
		tryAgainPrice.gameObject.SetActive(true);
		tryAgainCounter.Restart();
	}

	public void OnGamePaused(bool isPaused)
	{
		pauseUI.gameObject.SetActive(isPaused);
	}

	/// <summary>
	/// Career shows its rank results, every other mode the score results. The mode's panel is set
	/// before the results panel is shown, so each results panel fills itself once in its OnEnable,
	/// also after a replay.
	/// </summary>
	public void GameOver()
	{
		bool career = GameManager.Instance.currentGameMode == typeof(Career);
		timeUpPanel.SetActive(false);
		careerResults.gameObject.SetActive(career);
		trainingResults.gameObject.SetActive(!career);
		gameOverPanel.SetActive(true);
	}

	/// <summary>
	/// false comes from a reset during the race, true when the level places the car for a new run;
	/// either way the wrong-way warning goes.
	/// </summary>
	public void OnCarRefresh(bool newRun)
	{
		WrongWay(false);
	}

	/// <summary>
	/// Leaving from the pause menu must not leave the game frozen, so normal time is restored.
	/// </summary>
	public void Exit()
	{
		Time.timeScale = 1f;
		pauseUI.gameObject.SetActive(false);
	}

	public void WrongWay(bool isWrongWay)
	{
		wrongWay.SetActive(isWrongWay);
	}

	/// <summary>
	/// Schemes with automatic gas (SemiAuto, TiltAuto) hide the gas button, and tilt schemes hide
	/// the steering buttons; brakes and handbrake stay. Each button holds its input on the player's
	/// VehicleController while it is pressed.
	/// </summary>
	public void SetCtrl()
	{
		Control ctrl = GameManager.Instance.options.ctrl;
		bool autoGas = ctrl == Control.SemiAuto || ctrl == Control.TiltAuto;
		bool tilt = GameManager.Instance.options.TiltActive();

		gasButton.SetActive(!autoGas);
		steerLeftButton.SetActive(!tilt);
		steerRightButton.SetActive(!tilt);

		UIEventListener.Get(gasButton).onPress = GasPressed;
		UIEventListener.Get(brakeButton).onPress = BrakePressed;
		UIEventListener.Get(brakeButton2).onPress = Brake2Pressed;
		UIEventListener.Get(handbrakeButton).onPress = HandbrakePressed;
		UIEventListener.Get(steerLeftButton).onPress = SteerLeftPressed;
		UIEventListener.Get(steerRightButton).onPress = SteerRightPressed;
	}

	private void GasPressed(GameObject button, bool pressed)
	{
		LevelManager.Instance.vehicleController.MoveForward(pressed);
	}

	private void BrakePressed(GameObject button, bool pressed)
	{
		LevelManager.Instance.vehicleController.MoveBackward(pressed);
	}

	private void Brake2Pressed(GameObject button, bool pressed)
	{
		LevelManager.Instance.vehicleController.MoveBackward2(pressed);
	}

	private void HandbrakePressed(GameObject button, bool pressed)
	{
		LevelManager.Instance.vehicleController.Handbrake(pressed);
	}

	private void SteerLeftPressed(GameObject button, bool pressed)
	{
		LevelManager.Instance.vehicleController.SteerLeft(pressed);
	}

	private void SteerRightPressed(GameObject button, bool pressed)
	{
		LevelManager.Instance.vehicleController.SteerRight(pressed);
	}
}
