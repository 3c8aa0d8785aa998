/*
 * Native ad formats; custom templates are the only kind listed.
 */
namespace GoogleMobileAds.Api
{
	public enum NativeAdType
	{
		CustomTemplate
	}
}
