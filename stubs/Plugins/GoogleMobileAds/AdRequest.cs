// Stand-in of Google Mobile Ads (GoogleMobileAds.Api.AdRequest and its Builder): the request an ad loads
// with; the stand-in ads load whatever it says, so it keeps nothing.
namespace GoogleMobileAds.Api
{
	public partial class AdRequest
	{
		public partial class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
