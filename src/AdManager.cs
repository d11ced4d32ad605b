/*
 * Picks and shows rewarded and interstitial ads from several ad networks, driven by a list fetched
 * from a server at startup. Awake keeps one persisting instance and starts the fetch, which fills
 * orderedAds from the inspector-configured ads entries; when the handshake fails, the first two
 * entries are used instead. Requesting an ad runs a coroutine over orderedAds that calls each
 * network's prepare delegate and waits on a shared loading flag, which that network's prepare
 * method or load callbacks clear. Showing waits about six seconds at most on that flag, then runs
 * the ready entry's show delegate. Network callbacks report back through RewardedCompleted,
 * RewardedNotCompleted, RewardedFailed or the stored interstitial action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using GoogleMobileAds.Api;
using System;
using UnityEngine.Networking;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// telefon is the test device passed to both AdMob load requests, and unityGameId is the id
    /// passed to each Advertisement.Initialize call.
    /// </summary>
    const string unityGameId = "YOUR_UNITY_GAME_ID",
                 tablet = "YOUR_TABLET_TEST_DEVICE_ID",
                 telefon = "YOUR_PHONE_TEST_DEVICE_ID";

    /// <summary>
    /// Set by the first instance's Awake; any later instance destroys its own GameObject.
    /// </summary>
    public static AdManager Instance;

    /// <summary>
    /// Results of the readiness scans: rewardedAdReady and interstitialReady write the first ready
    /// entry here, or null, and the show paths read it.
    /// </summary>
    [SerializeField]
    VOAd readyRewarded, readyInterstitial;
    /// <summary>
    /// Callback given to ShowInterstitial; it runs through ExecuteInterstitialAction after the
    /// interstitial closes, or at once when none can be shown.
    /// </summary>
    Action interstitialAction;

    RewardBasedVideoAd m_admobRewardedAd;

    /// <summary>
    /// Fetches the AdMob rewarded singleton on first access and keeps it, so the handlers, load and
    /// show calls all use the same object.
    /// </summary>
    RewardBasedVideoAd admobRewardedAd
    {
        get
        {
            if (m_admobRewardedAd == null)
            {
                m_admobRewardedAd = RewardBasedVideoAd.Instance;
            }
            return m_admobRewardedAd;   
        }
    }
     

    /// <summary>
    /// Per-network settings edited in the inspector. The server list overwrites the unit ids and
    /// enabled flags, and the EventDelegate fields are what the cache and show coroutines execute
    /// for this network.
    /// </summary>
    [System.Serializable]
    class VOAd
    {
        public AdCompany company;
        public string rewardedUnitId, interstitialUnitId, bannerUnitId;
        public bool rewarded = true, interstitial = true, banner;
        /// <summary>
        /// Set by prepare methods and load callbacks and cleared on show or failure; the readiness
        /// getters also rewrite them through RewardedAdExists and InterstitialAdExists.
        /// </summary>
        [HideInInspector]
        public bool isRewardedReady, isInterstitialReady;//prepared and ready to show

        public EventDelegate prepareRewardedFunc;
        public EventDelegate prepareInterstitialFunc;

        public EventDelegate showRewardedFunc;
        public EventDelegate showInterstitialFunc;
    }

    /// <summary>
    /// Shape of one element of the server's "ads" array; company must match an AdCompany name
    /// exactly, or Enum.Parse throws.
    /// </summary>
    [System.Serializable]
    class ServerAd
    {
        public string company;
        public string rewardedUnitId, interstitialUnitId, bannerUnitId;
        public bool rewarded, interstitial, banner;
    }

    enum AdCompany { UnityAds, Admob, Chartboost }

    /// <summary>
    /// Trigger value for interstitialCalls, so an interstitial is due once every showAdStep + 1
    /// level starts; the server may override it through "showAdStep".
    /// </summary>
    [SerializeField]
    int showAdStep = 1;

    [SerializeField]
    List<VOAd> ads = new List<VOAd>();//list of all ads, we are getting from database
    /// <summary>
    /// Rebuilt on each fetch and holding only companies the server sent; keys are unique, so Add
    /// throws when a company arrives twice.
    /// </summary>
    [SerializeField]
    Dictionary<AdCompany, VOAd> orderedAds = new Dictionary<AdCompany, VOAd>();//helper in ad caching process
   
    private void Awake()
    {
        // A second manager, for example from reloading a scene that contains one, removes itself
        // so the static instance and its coroutines stay single.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            StartCoroutine(GetAdListFromServer());
        }
    }

    /// <summary>
    /// Posts the bundle id and app version with a signed token, and on a good handshake replaces
    /// showAdStep and orderedAds from the response. On a request error or an unreadable response it
    /// exits and leaves orderedAds as it was; only a failed handshake falls back to
    /// DefaultAdSettings.
    /// </summary>
    IEnumerator GetAdListFromServer()
    {
        // Without GameManager there is no bundle, version or signature to send, so orderedAds
        // stays the empty dictionary from field initialization.
        if (GameManager.Instance == null) yield break;

        Custom.DebugLog("REKLAMLAR SUNUCUDAN CEKiLECEK", Custom.DebugType.ADS);

        ServerForm form = new ServerForm();
        form.AddField("bundle", GameManager.Instance.bundle);
        form.AddField("v", GameManager.Instance.appVersion);

        WWWForm _form = new WWWForm();
        _form.AddField("data", form.GetForm());
        _form.AddField("token", form.GetToken(GameManager.Instance.serverSignature));

        using UnityWebRequest request = UnityWebRequest.Post("http://ads.example/Ads/ad_list.php", _form);
        // Suspends the coroutine until the request finishes.
        yield return request.Send();

        if (GameManager.Instance.CheckWWError(request, Custom.DebugType.ADS, false,true))
        {
            StopCoroutine(GetAdListFromServer());
            yield break;
        }

        ServerResponse serverResponse = GameManager.Instance.GetServerResponseObj(request.downloadHandler.text);
        if (serverResponse == null)
        {
            Custom.DebugLog("SUNUCUDAN CEVAP GELMEDİ", Custom.DebugType.ADS);
            StopCoroutine(GetAdListFromServer());
            yield break;
        }
        Dictionary<string, object> response = serverResponse.data;

        if (!GameManager.Instance.CheckServerHandshake(ref serverResponse,Custom.DebugType.ADS))
        {
            DefaultAdSettings();
            yield break;
        }

        //successful server handshake, save for later time
        ES2.Save(Custom.UtcTimestampNow(), "sonAdCheck");

        // When the key is missing, the inspector value of showAdStep stays.
        object show_ad_step = null;
        if (response.TryGetValue("showAdStep", out show_ad_step))
            showAdStep = Custom.ToInt32(show_ad_step);

        List<ServerAd> serverAds = new List<ServerAd>();
        object server_ads = null;
        // A missing "ads" key leaves serverAds empty, which takes the else branch below and clears
        // orderedAds, so no network is tried.
        if (response.TryGetValue("ads", out server_ads))
            serverAds = Prime31.Json.decodeObject<List<ServerAd>>(server_ads);

        if (serverAds.Count > 0)
        {
            orderedAds = new Dictionary<AdCompany, VOAd>();
            for (int i = 0; i < serverAds.Count; i++)
            {
                ServerAd serverAd = serverAds[i];
                if (string.IsNullOrEmpty(serverAd.company)) continue;
                // Enum.Parse here is case-sensitive and throws on any name other than UnityAds,
                // Admob or Chartboost, which ends the coroutine partway through the list.
                AdCompany company = (AdCompany)System.Enum.Parse(typeof(AdCompany), serverAd.company);
                switch (company)
                {
                    case AdCompany.UnityAds:
                        // Only Unity Ads is initialized up front; the AdMob objects are created or
                        // loaded in its prepare methods.
                        Advertisement.Initialize(unityGameId);
                        break;

                    case AdCompany.Chartboost:
                        break;

                    default:
                        break;
                }
                SetVoAd(company, serverAd);
            }
        }
        else
        {
            orderedAds = new Dictionary<AdCompany, VOAd>();
        }
    }

    /// <summary>
    /// Merges one server entry into every inspector entry of the same company. Non-empty unit ids
    /// replace the inspector ones, while the three enabled flags always take the server values.
    /// Each match is added to orderedAds, so a company with no inspector entry is left out, and two
    /// inspector entries for one company make Add throw.
    /// </summary>
    void SetVoAd(AdCompany company, ServerAd ad)
    {
        for (int i = 0; i < ads.Count; i++)
        {
            VOAd voAd = ads[i];
            if (voAd.company == company)
            {
                if (!string.IsNullOrEmpty(ad.rewardedUnitId))
                    voAd.rewardedUnitId = ad.rewardedUnitId;
                if (!string.IsNullOrEmpty(ad.interstitialUnitId))
                    voAd.interstitialUnitId = ad.interstitialUnitId;
                if (!string.IsNullOrEmpty(ad.bannerUnitId))
                    voAd.bannerUnitId = ad.bannerUnitId;

                voAd.rewarded = ad.rewarded;
                voAd.interstitial = ad.interstitial;
                voAd.banner = ad.banner;

                orderedAds.Add(voAd.company, voAd);
                switch (voAd.company)
                {
                    case AdCompany.UnityAds:
                        break;

                    case AdCompany.Chartboost:
                        break;
                }
            }
        }
    }


    /// <summary>
    /// Fallback used when the handshake fails: the first two inspector entries, with their
    /// inspector flags. It needs ads to hold at least two entries for different companies,
    /// otherwise the indexing or Add throws.
    /// </summary>
    void DefaultAdSettings()
    {
        orderedAds = new Dictionary<AdCompany, VOAd>();
        orderedAds.Add(ads[0].company, ads[0]);
        orderedAds.Add(ads[1].company, ads[1]);
    }

    

    /// <summary>
    /// Used when a rewarded video ends without its reward: restores the time scale, hides the
    /// loading overlay and ends the level as game over.
    /// </summary>
    void RewardedNotCompleted()
    {
        Time.timeScale = 1f;
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5f);
        LevelManager.Instance.ChangeLevelState(LevelState.GameOver);
    }

    void RewardedFailed()
    {
        Time.timeScale = 1f;
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5f);
        // Exceptions from the message UI are swallowed, so a missing message bar does not stop the
        // switch to the paid continue below.
        try
        {
            TopMsgUI.Instance.Message(TopMsgType.Error, "WARNING", "An unexpected error ocurred.");
        }
        catch
        {
        }
        LevelManager.Instance.SwitchContinueToPayable();
    }

    /// <summary>
    /// Reward earned: restores the time scale, hides the overlay and resumes the level.
    /// </summary>
    void RewardedCompleted()
    {
        Time.timeScale = 1f;
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5f);

        LevelManager.Instance.ContinueGame();
    }

    

    /// <summary>
    /// Attempting to cache any ads, to be ready for use when the request from the App comes
    /// </summary>
    public void RequestRewardedVideo()
    {
        // Reading rewardedAdReady queries the SDKs and refreshes readyRewarded and each entry's
        // ready flag, so even this early exit leaves the readiness state current.
        if (rewardedAdReady || rewardedIsCaching)
        {
            Custom.DebugLog("REWARDED CEKiLMEYECEK, rewardedAdReady: " + rewardedAdReady + " rewardedIsCaching: " + rewardedIsCaching, Custom.DebugType.ADS);
            return;
        }

        // Set before the coroutine starts, so a second request in the same frame returns early.
        rewardedIsCaching = true;
        StartCoroutine(CacheRewardedAdCoroutine());
    }

    /// <summary>
    /// rewardedIsCaching spans the whole pass over the networks; odulluReklamCekiyorum covers a
    /// single network's load and is cleared by that network's prepare method or load callbacks.
    /// </summary>
    [SerializeField]
    bool rewardedIsCaching, odulluReklamCekiyorum;
    /// <summary>
    /// Tries each enabled network in orderedAds one at a time and stops at the first one that
    /// reports ready.
    /// </summary>
    IEnumerator CacheRewardedAdCoroutine()
    {
        foreach (KeyValuePair<AdCompany, VOAd> ad in orderedAds)
        {
            // Set before prepare is called; the WaitWhile below resumes only after the prepare
            // method or a load callback clears it, or after WaitForRewardedCache forces it false
            // when its wait runs out.
            odulluReklamCekiyorum = true;
            Custom.DebugLog("REWARDED iSTENDi " + ad.Key, Custom.DebugType.ADS);
            if (ad.Value.rewarded && ad.Value.prepareRewardedFunc != null)
            {
                Debug.Log("REWARDED CEKMEYi DENiYORUM");
                ad.Value.prepareRewardedFunc.Execute();
                yield return new WaitWhile(() =>
                {
                    return odulluReklamCekiyorum;
                });
                Debug.Log("REWARDED CEKMEYi DENEDiM");

                if (ad.Value.isRewardedReady)
                {
                    rewardedIsCaching = false;
                    odulluReklamCekiyorum = false;
                    Custom.DebugLog("REWARDED CEKILDI FiRMA: " + ad.Key, Custom.DebugType.ADS);
                    StopCoroutine(CacheRewardedAdCoroutine());
                    yield break;
                }
            }
            else
            {
                // Disabled networks, or ones with no prepare hook, are marked not ready and passed
                // over after one frame.
                ad.Value.isRewardedReady = false;
                yield return null;
            }

        }

        // Reached when no network became ready; each entry keeps the ready flag its load reported.
        rewardedIsCaching = false;
    }

    /// <summary>
    /// Asks the network SDK directly and writes the answer into isRewardedReady, so a flag left set
    /// after the ad was used is corrected. Chartboost and any other company report false.
    /// </summary>
    bool RewardedAdExists(VOAd ad)
    {
        switch (ad.company)
        {
            case AdCompany.UnityAds:

                if (ad == null) return false;
                return ad.isRewardedReady = Advertisement.IsReady(ad.rewardedUnitId);
            case AdCompany.Chartboost:
                break;
            case AdCompany.Admob:
                if (ad == null) return false;
                return ad.isRewardedReady = admobRewardedAd != null && admobRewardedAd.IsLoaded();
            default:
                return false;
        }

        return false;//var olmayan bir reklam tipi girildi, yanlis yapilandirma

    }

    /// <summary>
    /// Returns true if the ad is ready to be shown
    /// </summary>
    /// <value><c>true</c> if is cached; otherwise, <c>false</c>.</value>
    bool rewardedAdReady
    {
        // Scans the inspector list ads, not orderedAds, in its order and takes the first entry
        // whose flag is set and whose SDK confirms it; readyRewarded is overwritten either way.
        get
        {
            for (int i = 0; i < ads.Count; i++)
            {
                VOAd ad = ads[i];
                if (ad.isRewardedReady && RewardedAdExists(ad))
                {
                    readyRewarded = ad;
                    return true;
                }
            }

            readyRewarded = null;
            return false;
        }
    }


    /// <summary>
    /// Also true while a load is still running, so the game can offer the reward early;
    /// ShowRewardedAd then waits for that load.
    /// </summary>
    public bool willShowRewardedVideo => rewardedAdReady || odulluReklamCekiyorum;

    /// <summary>
    /// Flag-only fallback that does not query the SDK; it takes the first enabled entry marked
    /// ready.
    /// </summary>
    void FindReadyRewardedAd()
    {
        for (int i = 0; i < ads.Count; i++)
        {
            VOAd ad = ads[i];
            if (ad.rewarded && ad.isRewardedReady)
            {
                readyRewarded = ad;
                break;
            }
        }
    }


    /// <summary>
    ///if caching is in progress, waits for it to finish
    ///if a cached ad is present, shows it
    ///else reports the failure
    /// </summary>
    public void ShowRewardedAd()
    {
        // The overlay shown here is hidden again by RewardedCompleted, RewardedNotCompleted or
        // RewardedFailed.
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(true, "Preparing video... Please wait...", string.Empty, 1f, true, 6f);
        StartCoroutine(WaitForRewardedCache());
    }

    /// <summary>
    /// Polls the loading flag every 0.25 s; waitTime reaches 6.25, the first value over 6, after
    /// the 25th wait, so the flag is forced false after about 6.25 s.
    /// </summary>
    IEnumerator WaitForRewardedCache()
    {
        float waitTime = 0f;
        while (odulluReklamCekiyorum)
        {
            waitTime += 0.25f;
            yield return Yielders.Get(.25f);
            if (waitTime > 6f)
            {
                odulluReklamCekiyorum = false;
            }
        }

        // rewardedAdReady sets readyRewarded whenever it returns true, so FindReadyRewardedAd
        // below acts only as a fallback.
        if (!rewardedAdReady)
        {
            RewardedFailed();
            readyRewarded = null;
            yield break;
        }

        if (readyRewarded == null)
        {
            FindReadyRewardedAd();
        }

        if (readyRewarded != null && readyRewarded.showRewardedFunc != null)
        {
            // Raised before the show delegate here, while the interstitial path raises it after.
            if (Delegates.OnAdWillDisplay != null)
                Delegates.OnAdWillDisplay();

            readyRewarded.showRewardedFunc.Execute();
        }
        else
        {
            RewardedFailed();
        }

        // Cleared so the next show scans readiness again.
        readyRewarded = null;
    }

    /// <summary>
    /// Same check as RewardedAdExists for interstitials; for AdMob it is false whenever
    /// admobInterstitial is null, which holds before the first prepare and after each close.
    /// </summary>
    bool InterstitialAdExists(VOAd ad)
    {
        switch (ad.company)
        {
            case AdCompany.UnityAds:

                if (ad == null) return false;
                return ad.isInterstitialReady = Advertisement.IsReady(ad.interstitialUnitId);
            case AdCompany.Chartboost:
                break;
            case AdCompany.Admob:
                if (ad == null) return false;
                return ad.isInterstitialReady = admobInterstitial != null && admobInterstitial.IsLoaded();
            default:
                return false;
        }

        return false;//var olmayan bir reklam tipi girildi, yanlis yapilandirma

    }

    /// <summary>
    /// True only when the counter equals showAdStep exactly, which is why RequestInterstitial
    /// clamps it.
    /// </summary>
    bool shouldShowInterstitial => showAdStep == interstitialCalls;
    /// <summary>
    /// Static, so the count survives scene loads. Starting at -1 means the first level start only
    /// brings it to 0. With showAdStep = 1, the second level start reaches 1 and triggers the ad. It
    /// is set back to -1 only after an interstitial is actually shown.
    /// </summary>
    static int interstitialCalls = -1;
    public bool interstitialIsCaching, interstitialCekiyorum;
    bool interstitialActionExecuted;
    /// <summary>
    /// Counts only Initialize calls; calls in other states can start caching only when the counter
    /// already sits at the trigger. Example with showAdStep = 2: the counter goes -1, 0, 1, 2, so
    /// caching starts on the third level start.
    /// </summary>
    public void RequestInterstitial(LevelState state)
    {
        if (state == LevelState.Initialize)
        {
            interstitialCalls++;
        }

        // Clamping keeps the counter equal to showAdStep while no ad could be cached, so each
        // later level start retries instead of skipping past the trigger value.
        if (interstitialCalls > showAdStep)
            interstitialCalls = showAdStep;

        if (!shouldShowInterstitial)
        {
            // Logs how many more level starts remain before an interstitial is due.
            Custom.DebugLog("Henuz interstitial cekilmicek: " + (showAdStep - interstitialCalls) + " oyun sonra.", Custom.DebugType.ADS);
            return;
        }

        // No new caching pass while an ad is ready or a pass is running; the interstitialReady
        // read also sets readyInterstitial for ShowInterstitial.
        if (interstitialReady || interstitialIsCaching) return;
        interstitialIsCaching = true;
        StartCoroutine(CacheInterstitialCoroutine());

    }
    /// <summary>
    /// Same network-by-network walk as the rewarded one, with interstitialCekiyorum as the
    /// per-network loading flag that the prepare methods and load callbacks clear.
    /// </summary>
    IEnumerator CacheInterstitialCoroutine()
    {
        foreach (KeyValuePair<AdCompany, VOAd> ad in orderedAds)
        {
            interstitialCekiyorum = true;
            Custom.DebugLog("iNTERSTiTiAL iSTENDi " + ad.Key, Custom.DebugType.ADS);
            if (ad.Value.interstitial && ad.Value.prepareInterstitialFunc != null)
            {
                Debug.Log("iNTERSTiTiAL CEKMEYi DENiYORUM");
                ad.Value.prepareInterstitialFunc.Execute();
                yield return new WaitWhile(() =>
                {
                    return interstitialCekiyorum;
                });
                Debug.Log("iNTERSTiTiAL CEKMEYi DENEDiM");
                if (ad.Value.isInterstitialReady)
                {
                    interstitialIsCaching = false;
                    interstitialCekiyorum = false;
                    Custom.DebugLog("iNTERSTiTiAL CEKILDI FiRMA: " + ad.Key, Custom.DebugType.ADS);
                    StopCoroutine(CacheInterstitialCoroutine());
                    yield break;
                }
            }
            else
            {
                ad.Value.isInterstitialReady = false;
                yield return null;
            }
        }

        interstitialIsCaching = false;
    }

    /// <summary>
    /// Same scan as rewardedAdReady: the first entry that is flagged ready and confirmed by its SDK
    /// goes into readyInterstitial, otherwise it is set to null.
    /// </summary>
    public bool interstitialReady
    {
        get
        {
            for (int i = 0; i < ads.Count; i++)
            {
                VOAd ad = ads[i];
                if (ad.isInterstitialReady && InterstitialAdExists(ad))
                {
                    readyInterstitial = ad;
                    return true;
                }
            }

            readyInterstitial = null;
            return false;
        }
    }

    /// <summary>
    /// readyInterstitial must already be set by an earlier interstitialReady read, otherwise the
    /// action runs at once with no ad. The executed flag is reset so the new action can run once.
    /// </summary>
    public void ShowInterstitial(Action _interstitialAction = null)
    {
        interstitialActionExecuted = false;
        interstitialAction = _interstitialAction;

        if (shouldShowInterstitial && readyInterstitial != null && readyInterstitial.showInterstitialFunc != null)
        {
            StartCoroutine(WaitForInterstitialCache());
        }
        else
        {
            ExecuteInterstitialAction();
        }

    }

    /// <summary>
    /// Waits 0.3 s, then polls the loading flag with the same 6.25 s limit; if nothing is ready
    /// afterwards, the action runs without an ad.
    /// </summary>
    IEnumerator WaitForInterstitialCache()
    {
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(true, "Please wait...", string.Empty, 1f, true, 2f);

        yield return Yielders.Get(.3f);

        float waitTime = 0f;
        while (interstitialCekiyorum)
        {
            waitTime += 0.25f;
            yield return Yielders.Get(.25f);
            if (waitTime > 6f)
            {
                interstitialCekiyorum = false;
            }
        }

        if (!interstitialReady)
        {
            ExecuteInterstitialAction();
            yield break;
        }

        if (readyInterstitial != null && readyInterstitial.showInterstitialFunc != null)
        {
            // Reset before the show call, so the next interstitial needs showAdStep + 1 more
            // Initialize calls; with showAdStep = 1 that is -1, 0, 1.
            interstitialCalls = -1;
            readyInterstitial.showInterstitialFunc.Execute();
            if (Delegates.OnAdWillDisplay != null)
                Delegates.OnAdWillDisplay();
        }
    }

    /// <summary>
    /// Both the close callbacks and the refusal paths call this, and the flag keeps the action to a
    /// single run per ShowInterstitial; a null action leaves the flag unset.
    /// </summary>
    public void ExecuteInterstitialAction()
    {
        if (interstitialActionExecuted) return;
        if (interstitialAction != null)
        {
            interstitialActionExecuted = true;
            interstitialAction();
        }
    }

    #region UnityAds
    /// <summary>
    /// Unity Ads readiness is read straight from IsReady, so the loading flag is cleared within
    /// this call and the cache coroutine moves on in its next frame.
    /// </summary>
    public void UnityAds_PrepareRewarded()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(unityGameId);
        }

        Custom.DebugLog("UnityAds_PrepareRewarded CALIStI", Custom.DebugType.ADS);
        //cache the rewarded ad
        if (orderedAds.ContainsKey(AdCompany.UnityAds))
        {
            orderedAds[AdCompany.UnityAds].isRewardedReady = Advertisement.IsReady(orderedAds[AdCompany.UnityAds].rewardedUnitId);
        }

        odulluReklamCekiyorum = false;
    }

    /// <summary>
    /// Every refusal goes to RewardedFailed, which hides the overlay and switches the continue to
    /// the paid option.
    /// </summary>
    public void UnityAds_ShowRewardedAd()
    {
        //show rewarded ad
        if (!orderedAds.ContainsKey(AdCompany.UnityAds))
        {
            RewardedFailed();
            return;
        }

        if (!orderedAds[AdCompany.UnityAds].rewarded)
        {
            orderedAds[AdCompany.UnityAds].isRewardedReady = false;
            RewardedFailed();
            return;
        }

        if (!orderedAds[AdCompany.UnityAds].isRewardedReady)
        {
            RewardedFailed();
            return;
        }

        var options = new ShowOptions { resultCallback = UnityAds_RewardedVideoCallback };
        Advertisement.Show(orderedAds[AdCompany.UnityAds].rewardedUnitId, options);
        // Cleared after Show so the same ad is not reported ready again; rewardedAdReady also
        // rechecks IsReady.
        orderedAds[AdCompany.UnityAds].isRewardedReady = false;
    }

    /// <summary>
    /// Finished continues the game, Skipped ends it, and Failed takes the paid-continue path.
    /// </summary>
    void UnityAds_RewardedVideoCallback(ShowResult m_result)
    {
        Custom.DebugLog("UnityAds_RewardedVideoCallback => " + m_result.ToString(), Custom.DebugType.ADS);
        switch (m_result)
        {
            case ShowResult.Finished:
                RewardedCompleted();
                break;
            case ShowResult.Skipped:
                RewardedNotCompleted();
                break;
            case ShowResult.Failed:
                RewardedFailed();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same synchronous readiness check as the rewarded prepare, clearing the interstitial loading
    /// flag.
    /// </summary>
    public void UnityAds_PrepareInterstitial()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(unityGameId);
        }

        //cache the interstitial ad
        if (orderedAds.ContainsKey(AdCompany.UnityAds))
        {
            orderedAds[AdCompany.UnityAds].isInterstitialReady = Advertisement.IsReady(orderedAds[AdCompany.UnityAds].interstitialUnitId);
        }

        interstitialCekiyorum = false;
    }

    /// <summary>
    /// Every refusal runs the pending action, so the caller's flow goes on without an ad.
    /// </summary>
    public void UnityAds_ShowInterstitial()
    {
        //show interstitial ad
        if (!orderedAds.ContainsKey(AdCompany.UnityAds))
        {
            ExecuteInterstitialAction();
            return;
        }

        if (!orderedAds[AdCompany.UnityAds].interstitial)
        {
            orderedAds[AdCompany.UnityAds].isInterstitialReady = false;
            ExecuteInterstitialAction();
            return;
        }

        if (!orderedAds[AdCompany.UnityAds].isInterstitialReady)
        {
            ExecuteInterstitialAction();
            return;
        }

        var options = new ShowOptions { resultCallback = UnityAds_InterstitialCallback };
        Advertisement.Show(orderedAds[AdCompany.UnityAds].interstitialUnitId, options);
        orderedAds[AdCompany.UnityAds].isInterstitialReady = false;
    }

    /// <summary>
    /// The action runs for every result, so the caller goes on whether the ad finished, was skipped
    /// or failed.
    /// </summary>
    void UnityAds_InterstitialCallback(ShowResult result)
    {
        Custom.DebugLog("UnityAds_InterstitialCallback => " + result.ToString(), Custom.DebugType.ADS);
        ExecuteInterstitialAction();
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
            default:
                break;
        }
    }

    #endregion UnityAds

    #region Admob

    /// <summary>
    /// Set only by the rewarded event, and read on close to choose between RewardedCompleted and
    /// RewardedNotCompleted.
    /// </summary>
    bool Admob_rewardedCompleted;
    /// <summary>
    /// The rewarded object is a reused singleton, so handlers are attached once; attaching them
    /// again would run each handler twice per event.
    /// </summary>
    bool rewardBasedEventHandlersSet;

    /// <summary>
    /// The first call attaches the handlers and always loads; later calls reuse an ad that is
    /// already loaded instead of loading another.
    /// </summary>
    public void Admob_PrepareRewarded()
    {
        Admob_rewardedCompleted = false;
        //prepare rewarded
        if (!orderedAds.ContainsKey(AdCompany.Admob))
        {
            odulluReklamCekiyorum = false;
            return;
        }
        if (!rewardBasedEventHandlersSet)
        {
            admobRewardedAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
            admobRewardedAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            admobRewardedAd.OnAdOpening += HandleRewardBasedVideoOpened;
            admobRewardedAd.OnAdStarted += HandleRewardBasedVideoStarted;
            admobRewardedAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
            admobRewardedAd.OnAdClosed += HandleRewardBasedVideoClosed;
            admobRewardedAd.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            rewardBasedEventHandlersSet = true;
        }
        else if (admobRewardedAd.IsLoaded())
        {
            orderedAds[AdCompany.Admob].isRewardedReady = true;
            odulluReklamCekiyorum = false;
            return;
        }

        orderedAds[AdCompany.Admob].isRewardedReady = false;
        // Keeps the cache coroutine waiting until the Loaded or FailedToLoad handler clears it.
        odulluReklamCekiyorum = true;

        AdRequest request = new AdRequest.Builder().AddTestDevice(telefon).Build();

        // The load finishes asynchronously, and its result arrives through the handlers attached
        // above.
        admobRewardedAd.LoadAd(request, orderedAds[AdCompany.Admob].rewardedUnitId);
    }

    /// <summary>
    /// Each refusal reports RewardedFailed; after a successful Show, the Closed handler reports the
    /// result.
    /// </summary>
    public void Admob_ShowRewardedAd()
    {
        Admob_rewardedCompleted = false;

        if (string.IsNullOrEmpty(telefon))
            Custom.DebugLog("TEST DEVICE EKLENMEMİŞ", Custom.DebugType.ADMOB);

        if (!orderedAds.ContainsKey(AdCompany.Admob))
        {
            RewardedFailed();
            return;
        }

        if (!orderedAds[AdCompany.Admob].rewarded)
        {
            orderedAds[AdCompany.Admob].isRewardedReady = false;
            RewardedFailed();
            return;
        }

        if (admobRewardedAd == null)
        {
            orderedAds[AdCompany.Admob].isRewardedReady = false;
            RewardedFailed();
            return;
        }

        if (!admobRewardedAd.IsLoaded())
        {
            orderedAds[AdCompany.Admob].isRewardedReady = false;
            RewardedFailed();
            return;
        }

        admobRewardedAd.Show();
    }


    // HANDLERS
    void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        // Marks AdMob ready only when the server enabled it, but always releases the waiting cache
        // coroutine.
        if (orderedAds.ContainsKey(AdCompany.Admob))
        {
            Custom.DebugLog("ADMOB REWARDED LOADED", Custom.DebugType.ADMOB);
            orderedAds[AdCompany.Admob].isRewardedReady = true;
        }

        odulluReklamCekiyorum = false;
    }

    void HandleRewardBasedVideoFailedToLoad(object sender, System.EventArgs args)
    {
        Admob_rewardedCompleted = false;
        Custom.DebugLog("ADMOB REWARDED FAILED TO LOAD", Custom.DebugType.ADMOB);
        if (orderedAds.ContainsKey(AdCompany.Admob))
        {
            orderedAds[AdCompany.Admob].isRewardedReady = false;
        }
        odulluReklamCekiyorum = false;
    }

    void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        Custom.DebugLog("ADMOB REWARDED OPENED", Custom.DebugType.ADMOB);
        // Opening consumes the loaded ad, so it is no longer offered as ready.
        Admob_rewardedCompleted = false;
        odulluReklamCekiyorum = false;
        orderedAds[AdCompany.Admob].isRewardedReady = false;
    }

    void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        Custom.DebugLog("ADMOB REWARDED STARTED", Custom.DebugType.ADMOB);
        Admob_rewardedCompleted = false;
        odulluReklamCekiyorum = false;
        orderedAds[AdCompany.Admob].isRewardedReady = false;
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The reward is only recorded here; the game acts on it when the ad closes.
        Admob_rewardedCompleted = true;
        Custom.DebugLog("ADMOB REWARDED TAMAMEN IZLENDi", Custom.DebugType.ADMOB);
        odulluReklamCekiyorum = false;
        orderedAds[AdCompany.Admob].isRewardedReady = false;
    }

    void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        Custom.DebugLog("ADMOB REWARDED CLOSED: is Completed:  " + Admob_rewardedCompleted, Custom.DebugType.ADMOB);
        orderedAds[AdCompany.Admob].isRewardedReady = false;
        // The outcome is decided at close, from whether the reward event fired during this
        // showing.
        if (Admob_rewardedCompleted)
        {
            RewardedCompleted();
        }
        else
        {
            RewardedNotCompleted();
        }
    }

    void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
    }

    public void Admob_PrepareInterstitial()
    {
        // The test device id is still passed to the request below when it is empty; this only logs
        // that case.
        if (string.IsNullOrEmpty(telefon))
            Custom.DebugLog("TEST DEVICE EKLENMEMIS", Custom.DebugType.ADMOB);

        //prepare interstitial
        if (!orderedAds.ContainsKey(AdCompany.Admob))
        {
            interstitialCekiyorum = false;
            return;
        }
        // A new interstitial object is made for each prepare, and its handlers are attached to
        // that object. The closed handler then destroys and drops the object, so the next request
        // builds a fresh one.
        if (admobInterstitial != null) admobInterstitial.Destroy();
        // Built with the unit id of the AdMob entry, which may have been replaced from the server
        // list.
        admobInterstitial = new InterstitialAd(orderedAds[AdCompany.Admob].interstitialUnitId);
        AdRequest request = new AdRequest.Builder().AddTestDevice(telefon).Build();
        admobInterstitial.LoadAd(request);

        // Handlers are attached to this new object only; the object dropped on close takes its
        // handlers with it.
        admobInterstitial.OnAdLoaded += HandleInterstitialLoaded;
        admobInterstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        admobInterstitial.OnAdClosed += HandleInterstitialClosed;
    }

    InterstitialAd admobInterstitial;

    /// <summary>
    /// Runs the pending action first, then destroys and drops the object, so InterstitialAdExists
    /// reports false until the next prepare.
    /// </summary>
    void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        ExecuteInterstitialAction();
        if (admobInterstitial != null) admobInterstitial.Destroy();
        admobInterstitial = null;
        interstitialCekiyorum = false;
        orderedAds[AdCompany.Admob].isInterstitialReady = false;
    }

    void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        if (orderedAds.ContainsKey(AdCompany.Admob))
        {
            orderedAds[AdCompany.Admob].isInterstitialReady = true;
        }
        interstitialCekiyorum = false;
    }

    void HandleInterstitialFailedToLoad(object sender, System.EventArgs args)
    {
        if (orderedAds.ContainsKey(AdCompany.Admob))
        {
            orderedAds[AdCompany.Admob].isInterstitialReady = false;
        }
        interstitialCekiyorum = false;
    }

    /// <summary>
    /// Each refusal runs the pending action at once; after a successful Show,
    /// HandleInterstitialClosed runs it.
    /// </summary>
    public void Admob_ShowInterstitial()
    {
        if (string.IsNullOrEmpty(telefon))
            Custom.DebugLog("TEST DEVICE EKLENMEMIS", Custom.DebugType.ADMOB);

        //show interstitial
        if (!orderedAds.ContainsKey(AdCompany.Admob))
        {
            ExecuteInterstitialAction();
            return;
        }

        if (!orderedAds[AdCompany.Admob].interstitial)
        {
            orderedAds[AdCompany.Admob].isInterstitialReady = false;
            ExecuteInterstitialAction();
            return;
        }

        if (admobInterstitial == null)
        {
            orderedAds[AdCompany.Admob].isInterstitialReady = false;
            ExecuteInterstitialAction();
            return;
        }

        if (!admobInterstitial.IsLoaded())
        {
            orderedAds[AdCompany.Admob].isInterstitialReady = false;
            ExecuteInterstitialAction();
            return;
        }

        admobInterstitial.Show();
    }

    #endregion Admob
}
