// Stand-in of Google Mobile Ads (GoogleMobileAds.Api.RewardBasedVideoAd): one shared instance. LoadAd
// loads at once (OnAdLoaded at the next frame, IsLoaded true from then); Show plays the video through at
// the next frame: OnAdOpening, OnAdStarted, OnAdRewarded, OnAdClosed, and the ad is then used up.
using System;

namespace GoogleMobileAds.Api
{
	public partial class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		RewardBasedVideoAd()
		{
		}

		public static RewardBasedVideoAd Instance
		{
			get
			{
				if (instance == null)
					instance = new RewardBasedVideoAd();
				return instance;
			}
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			AdEventQueue.Post(() =>
			{
				loaded = true;
				if (OnAdLoaded != null)
					OnAdLoaded(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			AdEventQueue.Post(() =>
			{
				loaded = false;
				if (OnAdOpening != null)
					OnAdOpening(this, EventArgs.Empty);
				if (OnAdStarted != null)
					OnAdStarted(this, EventArgs.Empty);
				if (OnAdRewarded != null)
					OnAdRewarded(this, new Reward());
				if (OnAdClosed != null)
					OnAdClosed(this, EventArgs.Empty);
			});
		}
	}
}
