/*
 * Window for one license course. Open builds or refreshes a button per course in
 * LevelManager.currentCourseObjs, remembers the chosen course and fills its cup times plus either
 * its score or its description. SelectCourse switches the remembered course without rebuilding the
 * buttons. The Go and Demo buttons hand the remembered course to LevelManager. Showing and hiding
 * go through a MenuTree component when one exists, and otherwise toggle the object directly.
 */
using UnityEngine;

public class LicenseCourseDetailWindow : MonoBehaviour {
    [SerializeField] private GameObject courseButtonPrefab;
    [SerializeField] private GameObject success;
    [SerializeField] private UILabel title;
    [SerializeField] private UILabel courseName;
    [SerializeField] private UILabel score;
    [SerializeField] private UILabel description;
    [SerializeField] private UILabel goldCupScore;
    [SerializeField] private UILabel silverCupScore;
    [SerializeField] private UILabel bronzeCupScore;

    private UIGrid m_grid;
    private MenuTree m_menuTree;
    /// <summary>
    /// The course the Go and Demo buttons act on. It stays null until Open or SelectCourse is
    /// called.
    /// </summary>
    private LicenseCourseObj toBeSelected;
    private bool created;

    /// <summary>
    /// Both lookups run once and are then cached. Should the component be missing, the search
    /// repeats on each access.
    /// </summary>
    private UIGrid grid{ get{ if(m_grid==null){m_grid = GetComponentInChildren<UIGrid>();} return m_grid; } }
    private MenuTree menuTree{ get{ if(m_menuTree==null){m_menuTree = GetComponent<MenuTree>();} return m_menuTree; } }

    public void Hide(){
        gameObject.SetActive(false);
    }

    public void Open(LicenseCourseObj obj){
        CreateCourseList(obj);
        toBeSelected = obj;
        ShowDetails(ref obj);
        if(menuTree==null){gameObject.SetActive(true);return;}
        menuTree.Open(true);
    }

    public void Close(){
        // An already inactive window returns here, so the MenuTree is not asked to close twice.
        if(!gameObject.activeSelf){return;}
        if(menuTree==null){gameObject.SetActive(false);return;}
        menuTree.Close(false);
    }

    public void SelectCourse(LicenseCourseObj obj){
        // The course-selected event is raised before the details change, so listeners run while
        // the panel still shows the previous course.
        Delegates.OnCourseSelected(obj);
        toBeSelected = obj;
        ShowDetails(ref obj);
    }

    private void ShowDetails(ref LicenseCourseObj obj){
        title.text = obj.licenseNameNo;
        courseName.text = obj.course.title;
        goldCupScore.text = Custom.Time2String(obj.course.goldCupScore);
        silverCupScore.text = Custom.Time2String(obj.course.silverCupScore);
        bronzeCupScore.text = Custom.Time2String(obj.course.bronzeCupScore);
        // A played course shows its score and success mark. An unplayed one shows the description
        // instead, with the mark always off.
        if (obj.played) {
            description.gameObject.SetActive(false);
            success.SetActive(obj.course.completed);
            score.text = obj.scoreTxt;
            score.gameObject.SetActive(true);
        }
        else {
            score.gameObject.SetActive(false);
            description.gameObject.SetActive(true);
            description.text = obj.course.description;
            success.SetActive(false);
        }
    }

    public void GoButtonClicked() {
		LevelManager.Instance.SelectAndStartCourse(toBeSelected);
    }
    public void DemoButtonClicked() {
        LevelManager.Instance.SelectAndWatchDemo(toBeSelected);
    }

    private void CreateCourseList(LicenseCourseObj selected){
        // On later opens the buttons already exist. Button i is matched to currentCourseObjs[i] by
        // position, which assumes the grid holds one button per course in the same order.
        if (created) {
            // Inactive ones too: the window is still closed while the list is refreshed.
            LicenseCourseButton[] list =  grid.transform.GetComponentsInChildren<LicenseCourseButton>(true);
            for (int i = 0; i < list.Length; i++) {
                LicenseCourseObj item = LevelManager.Instance.currentCourseObjs[i];
                bool isSelected = item.course.index == selected.course.index;
                // A button is clickable if its course was played or is the selected one. With
                // course 2 selected, an unplayed course 3 is disabled, while a played course 1 is
                // enabled but not selected.
                bool isEnabled = item.played || isSelected;
                list[i].Set(item, isEnabled, isSelected);
            }
        }
        else {
            created = true;
            for (int i = 0; i < LevelManager.Instance.currentCourseObjs.Length; i++) {
                LicenseCourseObj item = LevelManager.Instance.currentCourseObjs[i];
                GameObject g = Custom.CreateObject(courseButtonPrefab, grid.transform);
                bool isSelected = item.course.index == selected.course.index;
                bool isEnabled = item.played || isSelected;
                LicenseCourseButton b = g.GetComponent<LicenseCourseButton>();
                b.Set(item, isEnabled, isSelected);
            }
            // The grid is laid out only after all buttons are created. On reuse their positions
            // are kept.
            grid.repositionNow = true;
        }
    }
}
