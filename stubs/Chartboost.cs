// Stand-in for the Chartboost SDK, an ad service: it serves no real ads. It keeps which locations
// hold a cached ad of each kind and raises the SDK's callbacks during the calls that cause them.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public enum CBLocation
	{
		Default,
		Startup,
		HomeScreen,
		MainMenu,
		GameScreen,
		Achievements,
		Quests,
		Pause,
		LevelStart,
		LevelComplete,
		TurnComplete,
		IAPStore,
		ItemStore,
		GameOver,
		LeaderBoard,
		Settings,
		Quit
	}

	public enum CBImpressionError
	{
		NoAdFound
	}

	public static class Chartboost
	{
		/// <summary>Whether the network has an ad to give; when false every cache request fails.</summary>
		public static bool adsAvailable = true;

		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didCacheMoreApps;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadMoreApps;
		public static event Func<CBLocation, bool> shouldDisplayMoreApps;
		public static event Action didPauseClickForConfirmation;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;

		static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
		static readonly HashSet<CBLocation> moreApps = new HashSet<CBLocation>();
		static readonly HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation location)
		{
			Cache(interstitials, location, didCacheInterstitial, didFailToLoadInterstitial);
		}

		public static void cacheMoreApps(CBLocation location)
		{
			Cache(moreApps, location, didCacheMoreApps, didFailToLoadMoreApps);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Cache(rewardedVideos, location, didCacheRewardedVideo, didFailToLoadRewardedVideo);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return interstitials.Contains(location);
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return rewardedVideos.Contains(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!interstitials.Contains(location))
			{
				if (didFailToLoadInterstitial != null)
					didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
				return;
			}
			if (shouldDisplayInterstitial != null && !shouldDisplayInterstitial(location))
				return;
			interstitials.Remove(location);
			if (didDisplayInterstitial != null)
				didDisplayInterstitial(location);
		}

		static void Cache(HashSet<CBLocation> cached, CBLocation location, Action<CBLocation> didCache, Action<CBLocation, CBImpressionError> didFail)
		{
			if (!adsAvailable)
			{
				if (didFail != null)
					didFail(location, CBImpressionError.NoAdFound);
				return;
			}
			cached.Add(location);
			if (didCache != null)
				didCache(location);
		}
	}
}
