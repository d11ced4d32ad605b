/*
 * Shows one license on the map. When enabled, it fills the license UI and the finished/total
 * course count, and sets the passed, go and locked markers. The node is kilitli when
 * GetPrevLicense returns a license that is not completed. A kilitli node is drawn at 0.25 alpha
 * and ignores clicks. Clicking an unlocked node starts the course that FindNextCourse returns, or
 * the license's first course when that returns null.
 */
using UnityEngine;

public class LicenseNode : MonoBehaviour
{
	[SerializeField]
	private LicenseObj licenseObj;

	[SerializeField]
	private UILabel courseCount;

	[SerializeField]
	private GameObject passed;

	[SerializeField]
	private GameObject go;

	[SerializeField]
	private GameObject locked;

	[SerializeField]
	private UIWidget body;

	[SerializeField]
	private LicenseUIObj licenseUIObj;

	private bool kilitli;

	private bool bitti;

	private void OnEnable()
	{
		License license = licenseObj.license;
		if (license == null)
		{
			Debug.LogError("Lisans bulunamadi");
		}
		licenseUIObj.Set(license);
		if (GameManager.Instance == null)
		{
			Debug.LogError("game manager bulunamadi");
		}
		int finishedCount = GameManager.Instance.GetFinishedCourseCount(license.vehicleClass);
		License prevLicense = GameManager.Instance.GetPrevLicense(ref license);
		// When GetPrevLicense returns null, completed stays true and the node is unlocked.
		bool completed = true;
		if (prevLicense != null)
		{
			completed = prevLicense.completed;
		}
		kilitli = !completed;
		locked.SetActive(kilitli);
		courseCount.text = $"{finishedCount}/{license.courses.Count}";
		bitti = license.completed;
		passed.SetActive(bitti);
		go.SetActive(!bitti);
		if (!bitti && !kilitli)
		{
			// The go marker pulses only on a node that is both unlocked and not yet finished.
			go.GetComponent<ScaleTweener>().Tween();
		}
		SetDisable();
	}

	private void SetDisable()
	{
		body.alpha = kilitli ? 0.25f : 1f;
	}

	private void OnClick()
	{
		if (!kilitli)
		{
			LicenseCourse licenseCourse = GameManager.Instance.FindNextCourse(licenseObj.license);
			if (licenseCourse == null)
			{
				licenseCourse = licenseObj.license.courses[0];
			}
			GameManager.Instance.StartLicenseGame(licenseObj.license, licenseCourse);
		}
	}
}
