/*
 * A MenuButton for one game mode. Enabling it resets GameManager and fills the title, the window
 * and the detail labels from its ModeObj. Clicking it creates that mode in GameManager, clears
 * selectedMenuSeason, and then runs the base button behaviour.
 */
using UnityEngine;

public class ModeNode : MenuButton {
    [SerializeField]
    ModeObj modeObj;
    [SerializeField]
    UILabel title;
    [SerializeField]
    GameObject objToActive;
    [SerializeField]
    UILabel[] detailLables;

    ModeCore modeSetting;

    public override void Awake() {
        base.Awake();
    }

    public override void OnEnable() {
        base.OnEnable();

        //Whenever a select mode is opened, we reset GM
        GameManager.Instance.Reset();

        Set(modeObj);
    }

    public override void OnClick() {
        //Check for licences
        if (modeObj.modeCore.modeType.Type != typeof(LicenseMode))
            if (!GameManager.Instance.HasAnyLicense()) {
                TopMsgUI.Instance.Message(TopMsgType.Error, "WARNING", "You have to get one license at least.", null);
                return;
            }

        GameManager.Instance.CreateMode(modeSetting);
        GameManager.selectedMenuSeason = null;

        base.OnClick();
    }
    public void Set(ModeObj _modeObj) {
        modeObj = _modeObj;
        modeSetting = modeObj.modeCore;

        if (title != null)
            title.text = modeSetting.title;

        // When a MenuTree sits on the same object, its window replaces this button's window, and
        // objToActive then becomes that window's only object to activate.
        MenuTree tree = GetComponent<MenuTree>();
        if (tree)
            window = tree.window;


        if (objToActive)
            window.objsToActive = new GameObject[] { objToActive };

        FillDetails();
    }

    void FillDetails() {
        if (detailLables == null || detailLables.Length == 0)
            return;

        // Only the Career mode writes a detail, and it writes to the first label only.
        if (modeSetting.modeType.Type == typeof(Career)) {
            detailLables[0].text = GameManager.Instance.GetCareerProgress();
        }

    }
}
