using UnityEngine;

/// <summary>
/// One course button of LicenseCourseDetailWindow: shows the course number, can be clicked only
/// when enabled, selects its course on click and shows its selection mark while its course is
/// the selected one.
/// </summary>
public class LicenseCourseButton : MonoBehaviour {

	[SerializeField] UILabel courseNo;
	[SerializeField] GameObject selectedMark;

	LicenseCourseObj courseObj;

	LicenseCourseDetailWindow m_window;
	LicenseCourseDetailWindow window { get {
		if (m_window == null) { m_window = GetComponentInParent<LicenseCourseDetailWindow> (); }
			return m_window;
		} }

	void OnEnable () {
		Delegates.OnCourseSelected += OnCourseSelected;
	}

	void OnDisable () {
		Delegates.OnCourseSelected -= OnCourseSelected;
	}

	public void Set (LicenseCourseObj obj, bool isEnabled, bool isSelected) {
		courseObj = obj;
		courseNo.text = Custom.ToString (obj.course.index + 1);
		GetComponent<UIButton> ().isEnabled = isEnabled;
		selectedMark.SetActive (isSelected);
	}

	void OnClick () {
		window.SelectCourse (courseObj);
	}

	void OnCourseSelected (LicenseCourseObj obj) {
		selectedMark.SetActive (obj == courseObj);
	}
}
