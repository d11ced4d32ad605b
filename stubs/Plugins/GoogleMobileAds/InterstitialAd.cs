// Stand-in of Google Mobile Ads (GoogleMobileAds.Api.InterstitialAd): LoadAd loads at once (OnAdLoaded at
// the next frame, IsLoaded true from then); Show raises OnAdOpening then OnAdClosed at the next frame, and
// the ad is then used up. Destroy frees it (not loaded from then).
using System;

namespace GoogleMobileAds.Api
{
	public partial class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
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
				if (OnAdClosed != null)
					OnAdClosed(this, EventArgs.Empty);
			});
		}

		public void Destroy()
		{
			loaded = false;
		}
	}
}
