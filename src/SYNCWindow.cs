/*
 * Sync panel with two subwindows. The progress window is shown on enable and by GoBack. The
 * recover window is shown once the remote progress is available. OpenRecover makes sure the player
 * is logged in and has a remote summary before showing the recover window. StartRecover and
 * SaveProgress each ask for confirmation, then either overwrite local progress from the server or
 * upload local progress, trying at most one login if the server session is missing.
 */
using UnityEngine;

public class SYNCWindow : MonoBehaviour
{

    [SerializeField]
    GameObject progressWindow;

    [SerializeField]
    GameObject recoverWindow;

    UICenterOnChild m_centerOnChild;
    UICenterOnChild centerOnChild
    {
        get
        {
            if (m_centerOnChild == null)
            {
                m_centerOnChild = GetComponentInParent<UICenterOnChild>();
            }

            return m_centerOnChild;
        }
    }

    Transform trans;
    Transform m_transform
    {
        get
        {
            if (trans == null)
            {
                trans = transform;
            }

            return trans;
        }
    }

    void OnEnable()
    {

        GoBack();
    }

    public void GoBack()
    {
        recoverWindow.SetActive(false);
        progressWindow.SetActive(false);
        // Deactivating and then reactivating re-runs OnEnable on the components under
        // progressWindow, even when it was already active, so their labels refresh.
        progressWindow.SetActive(true);
    }

    public void OpenRecover()
    {
        // Requested before the login check, whatever the login state is.
        GameManager.Instance.GetRemoteUser();

        bool logged = GameManager.Instance.IsServerLoggedIn();
        //CHECK LOGGED
        if (!logged)
        {
            //LOGIN
            GameManager.Instance.Login(SocialMediaName.GameServices, RecoverFromServer, ShowRecoverWindow);
        }
        else
        {
            // Reusing a recent summary saves a server round trip each time the panel opens. A
            // summary that is null or has a last_sync of 0 is always fetched again.
            if (GameManager.Instance.remoteDataSummary != null && GameManager.Instance.remoteDataSummary.last_sync > 0 && !Custom.IsPassTime(GameManager.Instance.remoteDataSummary.last_sync, 1200))
            {
                ShowRecoverWindow();    
            }
            else
                GameManager.Instance.GetRemoteProgress(ShowRecoverWindow);
        }
    }

    void RecoverFromServer()
    {
        GameManager.Instance.SendSyncServer(ServerSyncType.Read, null, false, ShowRecoverWindow);
    }

    void ShowRecoverWindow()
    {
        recoverWindow.SetActive(false);
        progressWindow.SetActive(false);
        // Turning recoverWindow off first makes this re-run its OnEnable when it is already
        // visible.
        recoverWindow.SetActive(true);
    }

    #region Recover Remote to Local
    int downloadDeneme = 0;
    public void StartRecover()
    {
        // Reset on each confirmation, so every confirmed download gets one login attempt.
        downloadDeneme = 0;
        PopUpMsg.Instance.Message("CAUTION!",
        "Download the save from server and overwrite your current progress?",
        string.Empty,
         LocalOverWrite,
         null,
         false, "Confirm", "Cancel", true);
    }

    void LocalOverWrite()
    {
        bool logged = GameManager.Instance.IsServerLoggedIn();

        //CHECK LOGGED
        if (!logged)
        {
            downloadDeneme++;
            if (downloadDeneme < 2)
            {
                //LOGIN
                GameManager.Instance.Login(SocialMediaName.GameServices, null, LocalOverWrite);
            }
        }
        else
        {
            // After overwriting the local data, the remote user is requested again and the recover
            // window is reshown so its labels reload.
            GameManager.Instance.OverrideProgress();
            TopMsgUI.Instance.Message(TopMsgType.Info, "OKAY", "Account sync completed.", null, true);
            GameManager.Instance.GetRemoteUser();
            ShowRecoverWindow();

        }

    }
    #endregion

    #region Save Local to Remote
    int uploadDeneme = 0;
    public void SaveProgress()
    {
        // Reset on each confirmation, so every confirmed upload gets one login attempt.
        uploadDeneme = 0;
        
            PopUpMsg.Instance.Message("CAUTION!",
            "Save your current progress on server?",
            string.Empty,
            RemoteOverWrite,
            null,
            false, "Confirm", "Cancel", true);
    }

    void RemoteOverWrite()
    {
        bool logged = GameManager.Instance.IsServerLoggedIn();

        //CHECK LOGGED
        if (!logged)
        {
            uploadDeneme++;
            // Same one-login limit as the download.
            if (uploadDeneme < 2)
            {
                //LOGIN
                GameManager.Instance.Login(SocialMediaName.GameServices, null, UploadData);
            }
            return;
        }
        UploadData();
         
    }

    void UploadData()
    {
        GameManager.Instance.SendSyncServer(ServerSyncType.Write, null, false, UploadSucceed);

        

    }
    void UploadSucceed()
    {
        // Returning to the progress window re-runs its OnEnable, so the labels show the uploaded
        // state.
        GoBack();

        if (TopMsgUI.Instance != null)
        {
            TopMsgUI.Instance.Message(TopMsgType.Info, "OKAY", "Account data uploaded.", null, true);
        }
    }
    #endregion


    bool isSyncTimeExpired()
    {
        return true;
    }

    void ShowServerBussyMessage()
    {
        if (Delegates.OnSomethingLoading != null)
            Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1);

        if (TopMsgUI.Instance != null)
        {
            long elapsedTime = Custom.ToInt32(Custom.UtcTimestampNow() - GameManager.Instance.profile.last_sync);
            long time = GameManager.Instance.serverSyncTime - elapsedTime;

            TopMsgUI.Instance.Message(TopMsgType.Error, "SORRY!", "Server is bussy. Please try again after %rep_me0%.", Custom.ToReadableTime(time), true);
        }

    }



}
