// Stand-ins for the two ad services, Unity Ads and Chartboost (plain, not the services): an ad shown
// is one printed line, and every ad is watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished
	}

	public class ShowOptions
	{
		public bool pause { get; set; }
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public enum DebugLevel
		{
			None
		}

		public static bool isSupported => true;
		public static bool allowPrecache { get; set; }
		public static DebugLevel debugLevel { get; set; }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool isReady(string zoneId = null) => isInitialized;

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("Unity Ads: ad shown");
			options.resultCallback?.Invoke(ShowResult.Finished);
		}

		internal static void Reset()
		{
			isInitialized = false;
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		private readonly string location;

		private CBLocation(string location)
		{
			this.location = location;
		}

		public override string ToString() => location;
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location)
		{
			Console.WriteLine("Chartboost: interstitial cached at " + location);
		}

		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("Chartboost: interstitial shown at " + location);
		}
	}
}
