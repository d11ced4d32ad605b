/*
 * Labels the replay view and switches its pause and play buttons. On enable it shows DEMO in
 * license mode or REPLAY otherwise, hides both buttons, and reveals the pause button after 5.5 s.
 * While enabled it follows replay state changes through Delegates.
 */
using UnityEngine;

public class ReplayStateUI : MonoBehaviour {

        [SerializeField]
        private GameObject pauseReplayButton;

        [SerializeField]
        private GameObject playReplayButton;

        UILabel label;

        /// <summary>
        /// Holds the name of the AC method, for use with Invoke and CancelInvoke.
        /// </summary>
        private const string ac = "AC";


        void OnEnable()
        {
                if (label == null)
                        label = GetComponent<UILabel>();

                label.text = (GameManager.Instance.isLicenseMode ? "DEMO" : "REPLAY");
                pauseReplayButton.SetActive(false);
                playReplayButton.SetActive(false);


                Invoke(ac, 5.5f);

                // Subscribed here and removed in OnDisable, so each enable adds exactly one
                // handler.
                Delegates.OnReplayStateChanged += OnReplayStateChanged;
        }

        void AC()
        {
                pauseReplayButton.SetActive(true);
                playReplayButton.SetActive(false);
        }

        void OnDisable()
        {
                // Any exception while resetting the buttons is ignored, so the unsubscribe below
                // still runs.
                try
                {
                        pauseReplayButton.SetActive(true);
                        playReplayButton.SetActive(false);
                }
                catch { }

                Delegates.OnReplayStateChanged -= OnReplayStateChanged;
        }

        void OnReplayStateChanged(ReplayState state)
        {
                if (state == ReplayState.Paused)
                {
                        // Cancelling the delayed AC keeps it from showing the pause button while
                        // paused.
                        CancelInvoke(ac);
                        label.text = "PAUSED";
                        pauseReplayButton.SetActive(false);
                        playReplayButton.SetActive(true);
                }
                else if (state == ReplayState.Playbacking)
                {
                        label.text = (GameManager.Instance.isLicenseMode ? "DEMO" : "REPLAY");
                        pauseReplayButton.SetActive(true);
                        playReplayButton.SetActive(false);
                }
        }
}
