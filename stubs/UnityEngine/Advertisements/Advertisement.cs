// Stand-in of the Unity engine's ads (UnityEngine.Advertisements, Unity Ads): an ad stand-in that is
// ready as soon as it is initialized and, when shown, finishes at once (resultCallback(Finished)).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed = 0,
		Skipped = 1,
		Finished = 2
	}

	public partial class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static partial class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId) { isInitialized = true; }

		public static bool IsReady(string placementId) { return isInitialized; }

		// Not ready (not initialized): the show fails, as Unity Ads answers.
		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
