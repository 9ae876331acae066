/*
 * Checks synchronously whether the Chartboost SDK has an interstitial ready for one chosen
 * location, and routes the PlayMaker state machine on the answer. OnEnter turns the inspector
 * flags into a location and asks the SDK once. It then sends successEvent or failEvent and
 * finishes in the same frame, so the action never stays running or waits on callbacks.
 */
using UnityEngine;
using ChartboostSDK;
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Chartboost Mobile Ad")]
	public class CB_HasInterstitial : FsmStateAction
	{
		/// <summary>
		/// Flags are tested in declaration order and the first true one wins, so ticking both Pause
		/// and Quit gives Pause.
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
		/// Starts as Default and is only overwritten when a flag is set, so with no flag ticked the
		/// query uses Default.
		/// </summary>
		ChartboostSDK.CBLocation location = ChartboostSDK.CBLocation.Default;
		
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
			
			
			// This only queries the SDK; this action neither requests nor shows an ad.
			if(Chartboost.hasInterstitial(location))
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
			// Sends the event, then marks the action finished, ending its work for this state.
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
