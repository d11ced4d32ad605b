/*
 * Holds the graphic-quality and resolution indices behind the options screen. The arrow buttons
 * call Next or Prev, which clamp the index, show a short loading notice and apply the setting
 * through the game manager. They then refresh the label and each cached arrow, and disabling the
 * screen saves the options.
 */
using UnityEngine;

public class OptionsController : MonoBehaviour {

    public static OptionsController Instance;

    [HideInInspector]
	public int currentGraphicQuality;

    [HideInInspector]
    public int currentResolution;

    [SerializeField]
    private UILabel graphicLabel;

    [SerializeField]
    private UILabel resolutionLabel;

    [SerializeField]
    private UILabel languageLabel;

    [HideInInspector]
    public int graphQualityCount;

    [HideInInspector]
    public int resolutionCount;

    ChangeGraphicQualityButton[] qualityButtons;
    ChangeResolutionButton[] resolutionButtons;




    private void Awake()
    {
        Instance = this;
        // Counts come from the enum names, so an enum with 3 names gives valid indices 0 to 2.
        graphQualityCount = System.Enum.GetNames(typeof(GraphicQuality)).Length;

        resolutionCount = System.Enum.GetNames(typeof(ScreenResolution)).Length;
      
        currentResolution = (int)(GameManager.Instance.options.resolution);
        currentGraphicQuality = (int)GameManager.Instance.options.graphicQuality;

        // A child arrow enabled before this Awake finds Instance null and skips its check.
        // SetQuality and SetResolution in OnEnable recheck them all.
        qualityButtons = GetComponentsInChildren<ChangeGraphicQualityButton>();
        resolutionButtons = GetComponentsInChildren<ChangeResolutionButton>();
    }

    private void OnEnable()
    {
        GameManager.Instance.AttachOptionsListeners();
        SetQuality();
        SetResolution();
    }

    private void OnDisable()
    {
        // Skipped when no game manager instance exists.
        if (GameManager.Instance != null)
        {
            GameManager.Instance.SaveLocalOptions();
        }
    }

    public void NextGraphicQuality()
    {
        if (Delegates.OnSomethingLoading != null)
        {
            // The quality notice lasts 1.5 against 1 for resolution.
            Delegates.OnSomethingLoading(true, "Please wait...", string.Empty, 1f, true, 1.5f);
        }

        // Example with 3 qualities at index 2: the increment gives 3, clamped back to 2, and the
        // same setting is applied again.
        currentGraphicQuality++;
        if(currentGraphicQuality >= graphQualityCount)
        {
            currentGraphicQuality = graphQualityCount - 1;
        }

        GameManager.Instance.ChangeGraphicQualitySettings((GraphicQuality)currentGraphicQuality);
        SetQuality();
    }

    public void PrevGraphicQuality()
    {
        if (Delegates.OnSomethingLoading != null)
        {
            Delegates.OnSomethingLoading(true, "Please wait...", string.Empty, 1f, true, 1.5f);
        }

        currentGraphicQuality--;
        if (currentGraphicQuality < 0)
        {
            currentGraphicQuality = 0;
        }

        GameManager.Instance.ChangeGraphicQualitySettings((GraphicQuality)currentGraphicQuality);
        SetQuality();
    }

    /// <summary>
    /// Shows the localized name of the current enum value and rechecks each arrow so one at a range
    /// end greys out. With no label assigned, neither happens.
    /// </summary>
    private void SetQuality()
    {
        if (graphicLabel == null)
            return;

        graphicLabel.text = Custom.GetLocalizeStr(((GraphicQuality)currentGraphicQuality).ToString(), string.Empty);

        if (qualityButtons != null)
        {
            for (int i = 0; i < qualityButtons.Length; i++)
            {
                qualityButtons[i].CheckButton();
            }
        }
    }

    public void NextResolution()
    {
        if (Delegates.OnSomethingLoading != null)
        {
            Delegates.OnSomethingLoading(true, "Please wait...", string.Empty, 1f, true, 1f);
        }

        currentResolution++;
        if (currentResolution >= resolutionCount)
        {
            currentResolution = resolutionCount - 1;
        }

        GameManager.Instance.ChangeResolutionSettings((ScreenResolution)currentResolution);
        SetResolution();
    }

    public void PrevResolution()
    {
        if (Delegates.OnSomethingLoading != null)
        {
            Delegates.OnSomethingLoading(true, "Please wait...", string.Empty, 1f, true, 1f);
        }

        // At index 0 the decrement gives -1, which is clamped to 0.
        currentResolution--;
        if (currentResolution < 0)
        {
            currentResolution = 0;
        }

        GameManager.Instance.ChangeResolutionSettings((ScreenResolution)currentResolution);
        SetResolution();
    }

    /// <summary>
    /// Same as SetQuality for resolution. It exits before touching the arrows when the label is
    /// unassigned.
    /// </summary>
    private void SetResolution()
    {
        if (resolutionLabel == null)
            return;

        resolutionLabel.text = Custom.GetLocalizeStr(((ScreenResolution)currentResolution).ToString(), string.Empty);

        if (resolutionButtons != null)
        {
            for (int i = 0; i < resolutionButtons.Length; i++)
            {
                resolutionButtons[i].CheckButton();
            }
        }
    }
}
