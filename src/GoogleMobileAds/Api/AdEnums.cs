/*
 * Declares gender values for ad requests and the supported native ad type.
 */
namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown = 0,
		Male = 1,
		Female = 2,
	}

	public enum NativeAdType
	{
		CustomTemplate = 0,
	}
}
