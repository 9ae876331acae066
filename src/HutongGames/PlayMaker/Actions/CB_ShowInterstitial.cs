/*
 * Shows a Chartboost interstitial at a chosen location and waits for the SDK to report the outcome
 * before steering the PlayMaker state machine. OnEnter picks the location from the inspector
 * flags, hooks three static SDK events, then requests the ad. The action keeps running until
 * didDisplayInterstitial sends successEvent or didFailToLoadInterstitial sends failEvent. OnExit
 * removes the same handlers, so the subscriptions last only while the state is active.
 */
using UnityEngine;
using ChartboostSDK;
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Chartboost Mobile Ad")]
	public class CB_ShowInterstitial : FsmStateAction
	{
		/// <summary>
		/// The first true flag in declaration order decides the location; with none set, the
		/// location stays Default.
		/// </summary>
		[Tooltip("If not one selected, Default location - just select one")]
		[RequiredField]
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
		
		
		ChartboostSDK.CBLocation location = ChartboostSDK.CBLocation.Default;
		
		/// <summary>
		/// Sent once the SDK reports that the interstitial has been displayed.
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
			
			// Handlers are attached before showInterstitial so a callback raised during the
			// request is not missed. Because the events are static, each entry adds another
			// subscription unless OnExit removes it.
			Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
			Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
			Chartboost.didDisplayInterstitial += didDisplayInterstitial;
			
			Chartboost.showInterstitial(location);
		}
		
		public override void OnExit()
		{
			// These must mirror the subscriptions in OnEnter exactly. A left-over handler would
			// keep sending events from this action after its state has exited, and would double up
			// on the next entry.
			Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
			Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
			Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		}
		
		
		void OnReady()
		{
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
			// Returning true lets the SDK go ahead and display the ad.
			return true;
		}
		
		void didDisplayInterstitial(ChartboostSDK.CBLocation location)
		{
			Debug.Log("didDisplayInterstitial: " + location);
			OnReady();
		}
		
		void didPauseClickForConfirmation()
		{
			Debug.Log("didPauseClickForConfirmation called");
		}
		#endregion
	}
	
}
