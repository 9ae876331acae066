/*
 * Asks Chartboost to preload its More Apps page from a PlayMaker state and turns the result into a
 * state event. OnEnter picks a CBLocation from the first set flag, subscribes four handlers to
 * Chartboost's static events, then requests the cache. A cache reply sends successEvent and a
 * failure reply sends failEvent, each followed by Finish. The display query and pause callback
 * only log and answer, and they never end the action. OnExit removes all four subscriptions.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using ChartboostSDK;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Chartboost Mobile Ad")]
	public class CB_CacheMoreApps : FsmStateAction
	{
		//Chartboost has some locations. The first selected flag decides location
		[RequiredField, Tooltip("If not one selected, Default location - just select one")]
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
			
		[Tooltip("Event fired when Ad is started")]
		public FsmEvent successEvent;
		
		[Tooltip("Event fired when Ad is failed to load")]
		public FsmEvent failEvent;
		
		//If no location is being selected, Default is being used
		private CBLocation location = CBLocation.Default;

		/// <summary>
		/// Flags are tested top to bottom, so LocationStartup beats every other flag and
		/// LocationQuit is used only when it is the sole flag set; with none set, location stays
		/// Default unless an earlier entry changed it.
		/// </summary>
		public override void OnEnter()
		{
			if (LocationStartup == true)
			{
				location = CBLocation.Startup;
			}
			else if (LocationHomeScreen == true)
			{
				location = CBLocation.HomeScreen;
			}
			else if (LocationMainMenu == true)
			{
				location = CBLocation.MainMenu;
			}
			else if (LocationGameScreen == true)
			{
				location = CBLocation.GameScreen;
			}
			else if (LocationAchievements == true)
			{
				location = CBLocation.Achievements;
			}
			else if (LocationQuests == true)
			{
				location = CBLocation.Quests;
			}
			else if (LocationPause == true)
			{
				location = CBLocation.Pause;
			}
			else if (LocationLevelStart == true)
			{
				location = CBLocation.LevelStart;
			}
			else if (LocationLevelComplete == true)
			{
				location = CBLocation.LevelComplete;
			}
			else if (LocationTurnComplete == true)
			{
				location = CBLocation.TurnComplete;
			}
			else if (LocationIAPStore == true)
			{
				location = CBLocation.IAPStore;
			}
			else if (LocationItemStore == true)
			{
				location = CBLocation.ItemStore;
			}
			else if (LocationGameOver == true)
			{
				location = CBLocation.GameOver;
			}
			else if (LocationLeaderBoard == true)
			{
				location = CBLocation.LeaderBoard;
			}
			else if (LocationSettings == true)
			{
				location = CBLocation.Settings;
			}
			else if (LocationQuit == true)
			{
				location = CBLocation.Quit;
			}

			// All four subscriptions come before cacheMoreApps, so a reply raised while that call
			// is still running is not lost.
			Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
			Chartboost.didCacheMoreApps += didCacheMoreApps;
			Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
			Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
			
			Chartboost.cacheMoreApps(location);
		}
		
		/// <summary>
		/// Mirrors the four additions in OnEnter; a subscription left on these static events would
		/// keep firing into this action after the state ends and would double up on re-entry.
		/// </summary>
		public override void OnExit()
		{
			Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
			Chartboost.didCacheMoreApps -= didCacheMoreApps;
			Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
			Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
		}

		/// <summary>
		/// Sends the event, then Finish marks the action done.
		/// </summary>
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
		#region Event Handlers
		/// <summary>
		/// Handles a More Apps load failure at any location; the parameter hides the location field
		/// and is only used in the log text.
		/// </summary>
		void didFailToLoadMoreApps( CBLocation location, CBImpressionError error )
		{
			Debug.Log( string.Format( "didFailToLoadMoreApps: {0} at location: {1}", error, location ) );
			OnFail();
		}


		/// <summary>
		/// Handles a More Apps cache at any location; the parameter is only logged.
		/// </summary>
		void didCacheMoreApps( CBLocation location )
		{
			Debug.Log( string.Format( "didCacheMoreApps at location: {0}", location ) );
			OnReady();
		}


		/// <summary>
		/// Answers true for every location after logging it, and neither sends an event nor
		/// finishes the action.
		/// </summary>
		bool shouldDisplayMoreApps( CBLocation location )
		{
			Debug.Log( string.Format( "shouldDisplayMoreApps at location: {0}", location ) );
			return true;
		}	


		/// <summary>
		/// Subscribed in OnEnter but only logs, so it leaves the state untouched.
		/// </summary>
		void didPauseClickForConfirmation()
		{
			Debug.Log( "didPauseClickForConfirmation called" );
		}			
		
		#endregion
	}
}
