/*
 * Tests each of the six Chartboost PlayMaker actions by making it the only action of an Fsm state,
 * starting the Fsm, and reading which state is active afterwards. The stub raises its callbacks
 * inside the calls that cause them, so the outcome is known as soon as Start returns. Tests that
 * check or show an ad cache one first at the location they tick, because the stub's cache is
 * static and shared by every test.
 */
using System;
using ChartboostSDK;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Xunit;

// The stand-ins keep static state: Chartboost's cache and handlers, the frame time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Pause is the only location the rule test caches at; Achievements, Quit and Default are never
// cached, so a check or show there fails.
public class ActionTests
{
	/// <summary>
	/// Shared by Make and Run, since the Fsm finds a transition by the event object itself.
	/// </summary>
	static readonly FsmEvent Success = new FsmEvent("success");
	static readonly FsmEvent Fail = new FsmEvent("fail");

	// Sets the action's public fields by name, as the host fills them from the inspector.
	static FsmStateAction Make(Type type, params string[] ticked)
	{
		FsmStateAction action = (FsmStateAction)Activator.CreateInstance(type);
		// This needs every action type to have public fields named successEvent and failEvent.
		// Each ticked name must be a bool field.
		type.GetField("successEvent").SetValue(action, Success);
		type.GetField("failEvent").SetValue(action, Fail);
		foreach (string flag in ticked)
			type.GetField(flag).SetValue(action, true);
		return action;
	}

	// One state running the action, leading to Ready or Failed; an event in Ready moves to Wrong.
	static Fsm Run(FsmStateAction action)
	{
		Fsm fsm = new Fsm();
		// "Act" is added first so that Start enters it.
		fsm.AddState("Act", action);
		fsm.AddState("Ready");
		fsm.AddState("Failed");
		fsm.AddState("Wrong");
		fsm.AddTransition("Act", Success, "Ready");
		fsm.AddTransition("Act", Fail, "Failed");
		// Ready's transitions exist to catch an action that raises an event after its state has
		// already been left; any such event ends in Wrong.
		fsm.AddTransition("Ready", Success, "Wrong");
		fsm.AddTransition("Ready", Fail, "Wrong");
		fsm.Start();
		return fsm;
	}

	[Fact]
	public void CacheInterstitialCachesAtTheTickedLocation()
	{
		// This can be checked right after Run because the stub caches and raises
		// didCacheInterstitial before cacheInterstitial returns.
		Assert.Equal("Ready", Run(new CB_CacheInterstitial { LocationMainMenu = true, successEvent = Success, failEvent = Fail }).ActiveStateName);
		Assert.True(Chartboost.hasInterstitial(CBLocation.MainMenu));
	}

	[Fact]
	public void CacheMoreAppsSucceedsOnTheCacheCallback()
	{
		Assert.Equal("Ready", Run(new CB_CacheMoreApps { LocationHomeScreen = true, successEvent = Success, failEvent = Fail }).ActiveStateName);
	}

	[Fact]
	public void CacheRewardedVideoCachesAtTheTickedLocation()
	{
		Assert.Equal("Ready", Run(new CB_CacheRewardedVideo { LocationGameOver = true, successEvent = Success, failEvent = Fail }).ActiveStateName);
		Assert.True(Chartboost.hasRewardedVideo(CBLocation.GameOver));
	}

	[Fact]
	public void HasInterstitialSucceedsWhenOneIsCached()
	{
		// A Has action only checks, so the ad is cached before the Fsm runs.
		Chartboost.cacheInterstitial(CBLocation.LevelStart);
		Assert.Equal("Ready", Run(new CB_HasInterstitial { LocationLevelStart = true, successEvent = Success, failEvent = Fail }).ActiveStateName);
	}

	[Fact]
	public void HasRewardedVideoSucceedsWhenOneIsCached()
	{
		Chartboost.cacheRewardedVideo(CBLocation.Quests);
		Assert.Equal("Ready", Run(new CB_HasRewardedVideo { LocationQuests = true, successEvent = Success, failEvent = Fail }).ActiveStateName);
	}

	[Fact]
	public void ShowInterstitialDisplaysTheCachedOne()
	{
		Chartboost.cacheInterstitial(CBLocation.ItemStore);
		Assert.Equal("Ready", Run(new CB_ShowInterstitial { LocationItemStore = true, successEvent = Success, failEvent = Fail }).ActiveStateName);
		// The stub removes a location's interstitial when it is displayed, so false here shows the
		// display happened at ItemStore.
		Assert.False(Chartboost.hasInterstitial(CBLocation.ItemStore));
	}

	[Theory]
	[InlineData(typeof(CB_CacheInterstitial))]
	[InlineData(typeof(CB_CacheMoreApps))]
	[InlineData(typeof(CB_CacheRewardedVideo))]
	[InlineData(typeof(CB_HasInterstitial))]
	[InlineData(typeof(CB_HasRewardedVideo))]
	[InlineData(typeof(CB_ShowInterstitial))]
	public void FirstTickedFlagDecidesAndNoneTickedKeepsIt(Type type)
	{
		// Stays null for the Has and Show actions, which cache nothing.
		CBLocation? cachedAt = null;
		Action<CBLocation> record = location => cachedAt = location;
		Chartboost.didCacheInterstitial += record;
		Chartboost.didCacheMoreApps += record;
		Chartboost.didCacheRewardedVideo += record;
		try
		{
			FsmStateAction action = Make(type, "LocationPause", "LocationQuit");
			// The same action instance is used on both passes. The second pass runs after both
			// flags are cleared, so it passes only if the action still works at Pause with no flag
			// ticked.
			for (int entry = 0; entry < 2; entry++)
			{
				// Re-cached on each pass because ShowInterstitial uses up the Pause interstitial
				// on the first pass.
				Chartboost.cacheInterstitial(CBLocation.Pause);
				Chartboost.cacheRewardedVideo(CBLocation.Pause);
				// Cleared because the cacheInterstitial call just above has already fired record
				// with Pause.
				cachedAt = null;
				// A check or show succeeds only at Pause; a cache reports where it went.
				Assert.Equal("Ready", Run(action).ActiveStateName);
				Assert.True(cachedAt == null || cachedAt == CBLocation.Pause);
				type.GetField("LocationPause").SetValue(action, false);
				type.GetField("LocationQuit").SetValue(action, false);
			}
		}
		finally
		{
			Chartboost.didCacheInterstitial -= record;
			Chartboost.didCacheMoreApps -= record;
			Chartboost.didCacheRewardedVideo -= record;
		}
	}

	[Theory]
	[InlineData(typeof(CB_CacheInterstitial))]
	[InlineData(typeof(CB_CacheMoreApps))]
	[InlineData(typeof(CB_CacheRewardedVideo))]
	[InlineData(typeof(CB_HasInterstitial))]
	[InlineData(typeof(CB_HasRewardedVideo))]
	[InlineData(typeof(CB_ShowInterstitial))]
	public void FailsWhenNoAdIsToBeHad(Type type)
	{
		// With no ads, every cache call fails, and Has and Show fail because nothing was ever
		// cached at Achievements. The finally block restores the flag for the tests that follow.
		Chartboost.adsAvailable = false;
		try
		{
			Assert.Equal("Failed", Run(Make(type, "LocationAchievements")).ActiveStateName);
			// Checks that a failed run left no cached ad at Achievements.
			Assert.False(Chartboost.hasInterstitial(CBLocation.Achievements) || Chartboost.hasRewardedVideo(CBLocation.Achievements));
		}
		finally
		{
			Chartboost.adsAvailable = true;
		}
	}

	[Theory]
	[InlineData(typeof(CB_CacheInterstitial))]
	[InlineData(typeof(CB_CacheMoreApps))]
	[InlineData(typeof(CB_CacheRewardedVideo))]
	[InlineData(typeof(CB_ShowInterstitial))]
	public void LaterCallbacksDoNotMoveTheFsmAfterTheStateIsLeft(Type type)
	{
		// Caching first lets ShowInterstitial reach Ready, just as the cache actions do.
		Chartboost.cacheInterstitial(CBLocation.Settings);
		Fsm fsm = Run(Make(type, "LocationSettings"));
		Assert.Equal("Ready", fsm.ActiveStateName);

		// Raise every callback the SDK gives: caches, a display, then a failed show and failed caches.
		Chartboost.cacheInterstitial(CBLocation.Settings);
		Chartboost.cacheMoreApps(CBLocation.Settings);
		Chartboost.cacheRewardedVideo(CBLocation.Settings);
		// The first show displays the interstitial cached just above. The second finds none and
		// raises didFailToLoadInterstitial.
		Chartboost.showInterstitial(CBLocation.Settings);
		Chartboost.showInterstitial(CBLocation.Settings);
		// With no ads, the three cache calls below raise their fail callbacks.
		Chartboost.adsAvailable = false;
		try
		{
			Chartboost.cacheInterstitial(CBLocation.Settings);
			Chartboost.cacheMoreApps(CBLocation.Settings);
			Chartboost.cacheRewardedVideo(CBLocation.Settings);
		}
		finally
		{
			Chartboost.adsAvailable = true;
		}
		// Had any callback raised an event, the Fsm would have moved from Ready to Wrong.
		Assert.Equal("Ready", fsm.ActiveStateName);
	}
}
