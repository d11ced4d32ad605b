/*
 * Drives menu navigation through menuHistory. Opening a window first closes the current top entry.
 * Going back pops it and reopens the previous one in reverse, while each tree-based open steps a
 * background scale target. It also restores the career season view after a race and keeps the
 * additively loaded garage scene's root object to toggle later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class MenuManager : MenuUIManager
{
	public static MenuManager Instance = null;

	private MenuNode lastClickedNode;

	public Season selectedSeason;

	/// <summary>
	/// Static, so it survives scene reloads and the resolution is applied once per run.
	/// </summary>
	public static bool resolutionSetted;

	public int neededVehicleLevel;

	private bool forceBgAnimateFwd;

	[SerializeField] private string garageScene = "GarageAdditive";

	public GameObject garageSceneObj;

	/// <summary>
	/// To manage menu navigation.
	/// </summary>
	public List<MenuWindow> menuHistory = new List<MenuWindow>();

	private Vector3 lastBgScale = Vector3.one;
	private Vector3 toBgScale = Vector3.one;



	/// <summary>
	/// InitUI runs here so the title label is cached before any window sets a title.
	/// </summary>
	void Awake()
	{
		Instance = this;

		InitUI();

		GameManager.Instance.Reset();
	}

	void Start()
	{
		Time.timeScale = 1;

		if (!resolutionSetted)
		{
			GameManager.Instance.SetScreenResolution();
			resolutionSetted = true;
		}

		// Back from a career race: the menu opens at the season's events.
		if (GameManager.selectedMenuSeason != null)
			OpenEventsWindow();
	}

	public void OpenDailyRewards()
	{
		OnMenuButtonClicked(dailyRewardWindow.window, null);
	}

	/// <summary>
	/// Opens the career mode, then picks the view. A season in progress opens its events above the
	/// seasons list. Otherwise the list scrolls to the first uncompleted season. With no career
	/// mode or no uncompleted season, the main screen is shown.
	/// </summary>
	public void OpenEventsWindow()
	{
		ModeCore careerMode = GameManager.Instance.modeDB.FindCareerModeCore();
		if (careerMode == null)
		{
			ShowMainScreen();
			return;	
		}
		GameManager.Instance.CreateMode(careerMode);

		// With no season remembered, or a completed one, the first uncompleted season is opened.
		if (GameManager.selectedMenuSeason == null || GameManager.selectedMenuSeason.completed)
		{

			int readySeasonInd = -1;
			Season readySeason = null;
			// Example: with seasons [completed, completed, open], the loop stops at index 2 and
			// the list scrolls there.
			for (int i = 0; i < GameManager.Instance.seasons.Length; i++)
			{
				if (!GameManager.Instance.seasons[i].completed)
				{
					readySeasonInd = i;
					readySeason = GameManager.Instance.seasons[i];
					break;
				}
			}
			if (readySeasonInd == -1 || readySeason == null)
			{
				GameManager.selectedMenuSeason = null;
				ShowMainScreen();

			}
			else
			{
				// The windows are still closed here, so their inactive scroll is looked up too.
				seasonsPanel.GetComponentInChildren<UIScrollToObject>(true).ScrollTo(readySeasonInd);
				OnMenuButtonClicked(seasonsPanel.window, null);
			}
		}
		else
		{
			selectedSeason = GameManager.selectedMenuSeason;
			int readyEventInd = selectedSeason.GetUnCompletedEventInd();
			eventsPanel.GetComponentInChildren<UIScrollToObject>(true).ScrollTo(readyEventInd);
			// Seasons is opened first so it sits below events in the history, and Back from events
			// returns to it.
			OnMenuButtonClicked(seasonsPanel.window, null);
			OnMenuButtonClicked(eventsPanel.window, null);

		}

		// Cleared once the view is chosen, so a remembered season is acted on once.
		GameManager.selectedMenuSeason = null;

	}

    void OnDestroy()
    {
        Instance = null;
    }

	public void ShowAssistInfo(System.Action m_action)
	{
		assistWindow.Show(m_action);
	}

    private void ShowHideMenuObjs(GameObject[] objs, bool show)
    {
        if (objs != null && objs.Length > 0)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i] != null)
                {
                    objs[i].SetActive(show);
                }
            }
        }
    }

    /// <summary>
    /// A window with neither a tree nor objects to show borrows the MenuTree on its own object. If
    /// that is missing, the main screen opens instead. fromHistory marks a Back step and reverses
    /// the background step.
    /// </summary>
    private void OpenMenuWindow(MenuWindow _window, bool fromHistory = false)
    {
            if (_window.menuTree == null)
            {
                if (_window.objsToActive == null || _window.objsToActive.Length == 0)
                {
                    if (_window.self == null)
					{
						ShowMainScreen();
                        return;
					}
                    MenuTree m_tree = _window.self.GetComponent<MenuTree>();
                    if (m_tree != null)
                    {
                        _window.menuTree = m_tree;
                    }
                    else
                    {
                        ShowMainScreen();
                        return;
                    }
                }
            }

            if (_window.menuTree != null)
            {
                _window.menuTree.Open(fromHistory, lastClickedNode);
                AnimateBg(fromHistory);
            }
            else
            {
                // A tree-less window skips the background step and makes the next animated open
                // keep the current scale.
                forceBgAnimateFwd = true;
            }

            MenuWindow lastWindow = new MenuWindow();
            if (menuHistory.Count > 0)
            {
                lastWindow = menuHistory[menuHistory.Count - 1];
            }

            // Only a change of tree adds an entry, so reopening the current tree does not stack
            // duplicates.
            if (lastWindow.menuTree != _window.menuTree)
            {
                menuHistory.Add(_window);
            }

            ShowHideMenuObjs(_window.objsToDeactive, false);
            ShowHideMenuObjs(_window.objsToActive, true);
    }

    /// <summary>
    /// Logs the screen and closes the current top window without popping it. It then opens the new
    /// one, with the clicked node kept for the tree's open and close calls.
    /// </summary>
    public void OnMenuButtonClicked(MenuWindow _window, MenuNode _node)
    {
        try
        {
            // Any exception from logging is swallowed so navigation still happens.
            FirebaseManager.Instance.LogScreen(_window.titleLocalizeKey);
        } catch { }
        lastClickedNode = _node;
        GoBack();
        OpenMenuWindow(_window);
    }

    /// <summary>
    /// Closes the top entry and undoes its object toggles. With removeFromHistory it also pops the
    /// entry and reopens the one beneath. It shows the main screen when none remains or the entry
    /// is a closing popup.
    /// </summary>
    public void GoBack(bool removeFromHistory = false)
    {
		TopMsgUI.Instance.Hide ();

        if (menuHistory != null && menuHistory.Count > 0)
        {
            MenuWindow lastMenu = menuHistory[menuHistory.Count - 1];

            // A tree-less entry with an empty, non-null activation list is left open and kept.
            if (lastMenu.menuTree == null && lastMenu.objsToActive != null && lastMenu.objsToActive.Length == 0)
                return;

            if (lastMenu.menuTree)
            {
                if (lastMenu.menuTree.gameObject.activeSelf)
                    lastMenu.menuTree.Close(removeFromHistory, lastClickedNode);
            }

            ShowHideMenuObjs(lastMenu.objsToDeactive, true);
            ShowHideMenuObjs(lastMenu.objsToActive, false);

            if (removeFromHistory)
            {
                menuHistory.RemoveAt(menuHistory.Count - 1);

                if (lastMenu.isPopup && lastMenu.popupClose)
                {
                    menuHistory = new List<MenuWindow>();
                    ShowMainScreen();
                }
                else if (menuHistory.Count > 0)
                {
                    MenuWindow prevMenu = menuHistory[menuHistory.Count - 1];

                    OpenMenuWindow(prevMenu, true);
                }
                else
                {
                    lastClickedNode = null;
                    ShowMainScreen();
                }
            }
        }
    }

    public void ShowMainScreen()
    {
        selectedSeason = null;
        OnMenuButtonClicked(mainMenu.window, null);

        // Set after the open, so the next tree-based open steps from a scale of 1.
        lastBgScale = Vector3.one;
    }

	public void GoToStoreFree()
	{
		OnMenuButtonClicked(storePanel.window, null);
	    storePanel.GetComponent<StoreUIManager>().GoToFrees();
    }

	public void GoToStore()
	{
		OnMenuButtonClicked(storePanel.window, null);
	}

    /// <summary>
    /// Adds 0.15 per forward open and subtracts 0.15 per Back step, clamped to 1..1.3. Forward
    /// opens from 1 give 1.15, 1.3, then 1.3 again, and a Back step from 1.3 gives 1.15.
    /// </summary>
    private void AnimateBg(bool removeFromHistory)
    {
        bool showAnim = !removeFromHistory;

        if (forceBgAnimateFwd)
        {
            forceBgAnimateFwd = false;
            toBgScale = lastBgScale;
        }
        else
        {
            if (showAnim)
            {
                toBgScale = new Vector3(lastBgScale.x + 0.15f, lastBgScale.y + 0.15f, lastBgScale.z + 0.15f);
            }
            else
            {
                toBgScale = new Vector3(lastBgScale.x - 0.15f, lastBgScale.y - 0.15f, lastBgScale.z - 0.15f);
            }
        }

        toBgScale.x = Mathf.Clamp(toBgScale.x, 1f, 1.3f);
        toBgScale.y = Mathf.Clamp(toBgScale.x, 1f, 1.3f);
        toBgScale.z = Mathf.Clamp(toBgScale.x, 1f, 1.3f);

        lastBgScale = toBgScale;
    }

	/// <summary>
	/// Opens the garage panel. It then loads the garage scene additively if absent, reactivates the
	/// kept root object if present, or unloads and reloads a loaded scene with no kept root.
	/// </summary>
	public void LoadGarage(){
		OnMenuButtonClicked(garagePanel.window, null);

		if (!SceneManager.GetSceneByName(garageScene).isLoaded) {


			Delegates.OnSomethingLoading.Invoke(true, "Garage loading...", string.Empty, 1f, false, 5f);

			StartCoroutine (LoadGarageAsync ());

        } else if (garageSceneObj != null) {
			garageSceneObj.SetActive (true);

		} else {
			StartCoroutine (ReloadGarageAsync ());
		}
	}

	/// <summary>
	/// Waits 0.2 s and loads additively. It hides the loading notice once progress passes 0.85 and
	/// again when done, then keeps the first root object.
	/// </summary>
	IEnumerator LoadGarageAsync()
	{
		yield return Yielders.Get(0.2f);

		AsyncOperation ao = SceneManager.LoadSceneAsync(garageScene, LoadSceneMode.Additive);
		ao.allowSceneActivation = true;

		while(!ao.isDone)
		{	
			
            if (ao.progress > 0.85f)
            {
                Delegates.OnSomethingLoading.Invoke(false, string.Empty, string.Empty, 1f, true, 5f);
            }
            yield return null;
		}

		Delegates.OnSomethingLoading.Invoke(false, string.Empty, string.Empty, 1f, true, 5f);

        Scene s = SceneManager.GetSceneByName(garageScene);

        GameObject[] sceneObjs = s.GetRootGameObjects();

        garageSceneObj = sceneObjs != null && sceneObjs.Length > 0 ? sceneObjs[0] : null;
    }

	IEnumerator ReloadGarageAsync()
	{
		AsyncOperation ao = SceneManager.UnloadSceneAsync(garageScene);

		while(!ao.isDone)
		{
			yield return null;
		}

		StartCoroutine(LoadGarageAsync());
	}

	/// <summary>
	/// Deactivates the root object; the scene stays loaded, so the next LoadGarage only reactivates
	/// it.
	/// </summary>
	public void CloseGarage()
	{
		if (garageSceneObj != null) {
			garageSceneObj.SetActive (false);
		}
	}
}
