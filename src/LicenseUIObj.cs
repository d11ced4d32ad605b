/*
 * Shows a license's name and colored icon, and can post an error banner naming that license.
 */
using UnityEngine;

public class LicenseUIObj : MonoBehaviour 
{
	[SerializeField] UILabel licenseName;
	[SerializeField] UISprite licenseBg;

	public void Set(License l)
	{
		licenseName.text = l.licenseName;
		licenseBg.atlas = l.atlas;
		licenseBg.spriteName = l.spritename;
		licenseBg.color = l.iconColor;
	}

	public void ShowRequiredMsg()
	{
		// Skips the message when no TopMsgUI instance exists.
		if (TopMsgUI.Instance != null) {
			TopMsgUI.Instance.Message (TopMsgType.Error, "WARNING", "License %rep_me0% required.", licenseName.text, true);
		}
	}
}
