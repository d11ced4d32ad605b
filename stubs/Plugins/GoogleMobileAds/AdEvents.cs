// Stand-in of Google Mobile Ads' event arguments (GoogleMobileAds.Api.Reward, AdFailedToLoadEventArgs).
// The stand-in ads never fail to load.
using System;

namespace GoogleMobileAds.Api
{
	public partial class Reward : EventArgs
	{
	}

	public partial class AdFailedToLoadEventArgs : EventArgs
	{
	}
}
