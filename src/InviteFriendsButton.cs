/*
 * On click, shows a confirmation popup whose %rep_me0% placeholder is filled with the formatted
 * coins-per-invite amount; confirming calls SendInvite on the invite manager.
 */
using System;
using UnityEngine;

public class InviteFriendsButton : MonoBehaviour
{
	private void OnClick()
	{
		try
		{
			Action positiveAction = FirebaseInviteManager.Instance.SendInvite;
			PopUpMsg.Instance.Message("INVITE FRIENDS", "\nYou will earn %rep_me0% coins for each friend who accepts your invitation.\n\nContinue?", GameManager.Instance.coinsPerInvite.ToCurrency(), positiveAction, null, true, string.Empty, string.Empty, false);
		}
		catch
		{
		}
	}
}
