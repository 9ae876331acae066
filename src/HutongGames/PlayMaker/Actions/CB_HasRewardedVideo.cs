/*
 * Asks the Chartboost SDK whether a rewarded video is available for one selected location, and
 * turns the answer into a PlayMaker event. OnEnter maps the inspector toggles to a location and
 * makes a single synchronous query. It fires successEvent on yes or failEvent on no and finishes
 * at once, so nothing is awaited and no SDK callbacks are registered.
 */
using UnityEngine;
using ChartboostSDK;
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Chartboost Mobile Ad")]
	public class CB_HasRewardedVideo : FsmStateAction
	{
		/// <summary>
		/// Only one toggle is honoured: the if/else chain in OnEnter picks the earliest true flag,
		/// so setting both LevelStart and GameOver yields LevelStart.
		/// </summary>
		[Tooltip("If not one selected, Default location - just select one")]
		public bool LocationStartup;
		public bool LocationHomeScreen;
		public bool LocationMainMenu;
		public bool LocationGameScreen;
		public bool LocationAchievements;
		public bool LocationQuests;
		public bool LocationPause;
		public bool LocationLevelStart;
		public bool LocationLevelComplete;
		public bool LocationTurnComplete;
		public bool LocationIAPStore;
		public bool LocationItemStore;
		public bool LocationGameOver;
		public bool LocationLeaderBoard;
		public bool LocationSettings;
		public bool LocationQuit;
		
		
		/// <summary>
		/// Holds the location chosen in OnEnter; Default is used when no toggle is set.
		/// </summary>
		ChartboostSDK.CBLocation location = ChartboostSDK.CBLocation.Default;
		
		/// <summary>
		/// Despite the tooltip, this fires when the SDK reports a rewarded video ready, not when
		/// playback starts.
		/// </summary>
		[Tooltip("Event fired when Ad is started")]
		public FsmEvent successEvent;
		
		[Tooltip("Event fired when Ad is failed to load")]
		public FsmEvent failEvent;
		
		public override void OnEnter()
		{
			if(LocationStartup)
				location = ChartboostSDK.CBLocation.Startup;
			else if(LocationHomeScreen)
				location = ChartboostSDK.CBLocation.HomeScreen;
			else if(LocationMainMenu)
				location = ChartboostSDK.CBLocation.MainMenu;
			else if(LocationGameScreen)
				location = ChartboostSDK.CBLocation.GameScreen;
			else if(LocationAchievements)
				location = ChartboostSDK.CBLocation.Achievements;
			else if(LocationQuests)
				location = ChartboostSDK.CBLocation.Quests;
			else if(LocationPause)
				location = ChartboostSDK.CBLocation.Pause;
			else if(LocationLevelStart)
				location = ChartboostSDK.CBLocation.LevelStart;
			else if(LocationLevelComplete)
				location = ChartboostSDK.CBLocation.LevelComplete;
			else if(LocationTurnComplete)
				location = ChartboostSDK.CBLocation.TurnComplete;
			else if(LocationIAPStore)
				location = ChartboostSDK.CBLocation.IAPStore;
			else if(LocationItemStore)
				location = ChartboostSDK.CBLocation.ItemStore;
			else if(LocationGameOver)
				location = ChartboostSDK.CBLocation.GameOver;
			else if(LocationLeaderBoard)
				location = ChartboostSDK.CBLocation.LeaderBoard;
			else if(LocationSettings)
				location = ChartboostSDK.CBLocation.Settings;
			else if(LocationQuit)
				location = ChartboostSDK.CBLocation.Quit;
			
			
			// This is an availability check only; the video is neither requested nor played here.
			if(Chartboost.hasRewardedVideo(location))
			{
				OnReady();
			}
			else
			{
				OnFail();
			}
		}
		
		public override void OnExit()
		{
		}
		
		
		void OnReady()
		{
			// Both outcomes send their event and then call Finish, so the action completes in the
			// frame it was entered.
			Fsm.Event(this.successEvent);
			Finish();
		}
		
		void OnFail()
		{
			Fsm.Event(this.failEvent);
			Finish();
		}
		
		
		#region Events
		void didFailToLoadInterstitial(ChartboostSDK.CBLocation location, ChartboostSDK.CBImpressionError error)
		{
			Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
			OnFail();
		}
		
		bool shouldDisplayInterstitial(ChartboostSDK.CBLocation location)
		{
			Debug.Log("shouldDisplayInterstitial: " + location);
			return true;
		}
		#endregion
	}
	
}
