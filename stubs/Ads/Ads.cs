// Stand-in for the ad services, Heyzap and Unity Ads: no ad is ever available or ready.
namespace Heyzap
{
	public static class HZVideoAd
	{
		public static bool isAvailable()
		{
			return false;
		}

		public static void show()
		{
		}
	}

	public static class HZInterstitialAd
	{
		public static bool isAvailable()
		{
			return false;
		}

		public static void show()
		{
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string appId)
		{
		}

		public static bool IsReady()
		{
			return false;
		}

		public static void Show()
		{
		}
	}
}
