// Stand-in for the Chartboost ad SDK. Ads are not rebuilt: nothing is cached or shown.
namespace Chartboost
{
	public class CBBinding
	{
		public static void cacheInterstitial(string location) { }

		public static void showInterstitial(string location) { }
	}
}
