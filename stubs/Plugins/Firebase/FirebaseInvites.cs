// Stand-in of Firebase Invites (Firebase.Invites): sending an invite answers at once with one new
// invitation id; the events are raised only when the start or a test calls Receive (the app opened, or
// not, from an invite link). Continuations run at once on the main thread (MainThreadTask).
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
		public static event EventHandler<InviteReceivedEventArgs> InviteReceived;
		public static event EventHandler InviteNotReceived;
		public static event EventHandler<InviteErrorReceivedEventArgs> ErrorReceived;

		public static MainThreadTask<SendInviteResult> SendInviteAsync(Invite invite)
		{
			var result = new SendInviteResult { InvitationIds = new List<string> { Guid.NewGuid().ToString("N") } };
			return new MainThreadTask<SendInviteResult>(result);
		}

		public static MainThreadTask ConvertInvitationAsync(string invitationId)
		{
			return new MainThreadTask();
		}

		// Stand-in extra: what the SDK does at start-up; null raises InviteNotReceived.
		public static void Receive(string invitationId)
		{
			if (invitationId == null)
			{
				if (InviteNotReceived != null)
					InviteNotReceived(null, EventArgs.Empty);
			}
			else if (InviteReceived != null)
			{
				InviteReceived(null, new InviteReceivedEventArgs { InvitationId = invitationId });
			}
		}
	}
}
