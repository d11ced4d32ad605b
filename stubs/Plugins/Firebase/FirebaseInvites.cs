// Stand-in of Firebase Invites (Firebase.Invites): sending an invite answers at once with one new
// invitation id, printed on standard error as "Invite <id>" (the link a friend would get); the start calls
// Receive (the app opened, or not, from an invite link) and the event is raised once, when it has a
// listener. Continuations run at once on the main thread (MainThreadTask).
using System;
using System.Collections.Generic;

namespace Firebase.Invites
{
	public partial class Invite
	{
		public string TitleText { get; set; }
		public string MessageText { get; set; }
		public string CallToActionText { get; set; }
		public Uri DeepLinkUrl { get; set; }
	}

	public partial class SendInviteResult
	{
		public IEnumerable<string> InvitationIds { get; internal set; }
	}

	public partial class InviteReceivedEventArgs : EventArgs
	{
		public string InvitationId { get; internal set; }
	}

	public partial class InviteErrorReceivedEventArgs : EventArgs
	{
		public string ErrorMessage { get; internal set; }
	}

	public static partial class FirebaseInvites
	{
		static EventHandler<InviteReceivedEventArgs> inviteReceived;
		static EventHandler inviteNotReceived;
		static bool pending;
		static string pendingId;

		public static event EventHandler<InviteReceivedEventArgs> InviteReceived
		{
			add { inviteReceived += value; Deliver(); }
			remove { inviteReceived -= value; }
		}

		public static event EventHandler InviteNotReceived
		{
			add { inviteNotReceived += value; Deliver(); }
			remove { inviteNotReceived -= value; }
		}

		public static event EventHandler<InviteErrorReceivedEventArgs> ErrorReceived;

		public static MainThreadTask<SendInviteResult> SendInviteAsync(Invite invite)
		{
			string id = Guid.NewGuid().ToString("N");
			Console.Error.WriteLine("Invite " + id);
			var result = new SendInviteResult { InvitationIds = new List<string> { id } };
			return new MainThreadTask<SendInviteResult>(result);
		}

		public static MainThreadTask ConvertInvitationAsync(string invitationId)
		{
			return new MainThreadTask();
		}

		// Stand-in extra: what the SDK does at start-up; null means the app was not opened from an invite.
		public static void Receive(string invitationId)
		{
			pending = true;
			pendingId = invitationId;
			Deliver();
		}

		static void Deliver()
		{
			if (pending && pendingId == null && inviteNotReceived != null)
			{
				pending = false;
				inviteNotReceived(null, EventArgs.Empty);
			}
			else if (pending && pendingId != null && inviteReceived != null)
			{
				pending = false;
				inviteReceived(null, new InviteReceivedEventArgs { InvitationId = pendingId });
			}
		}
	}
}
