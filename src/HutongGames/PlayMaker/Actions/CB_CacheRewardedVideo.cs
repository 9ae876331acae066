/*
 * Asks Chartboost to preload a rewarded video from a PlayMaker state and reports the outcome as a
 * state event. OnEnter turns the first set location flag into a CBLocation, subscribes two
 * handlers to Chartboost's static events and requests the cache. A cache reply sends successEvent
 * and a failure reply sends failEvent, each followed by Finish. OnExit removes both subscriptions
 * when the state is left.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using ChartboostSDK;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Chartboost Mobile Ad")]
	public class CB_CacheRewardedVideo : FsmStateAction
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
		/// The else-if chain stops at the first true flag, so with LocationLevelStart and
		/// LocationGameOver both set, LevelStart is requested; with no flag set, location keeps its
		/// current value, which is Default unless an earlier entry changed it.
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

			// Subscribing before cacheRewardedVideo means a reply raised inside that call still
			// reaches these handlers.
			Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
			Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
			
			Chartboost.cacheRewardedVideo(location);
		}
		
		/// <summary>
		/// Needed because the events are static: a leftover handler would keep sending this
		/// action's events after the state ends and would double up on the next entry.
		/// </summary>
		public override void OnExit()
		{
			Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
			Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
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
		/// Fires for a rewarded video failure at any location; the parameter hides the field and
		/// only feeds the log.
		/// </summary>
		void didFailToLoadRewardedVideo( CBLocation location, CBImpressionError error )
		{
			Debug.Log( string.Format( "didFailToLoadRewardedVideo: {0} at location {1}", error, location ) );
			OnFail();
		}
		
		
		/// <summary>
		/// Fires for a cached rewarded video at any location; the parameter is only logged.
		/// </summary>
		void didCacheRewardedVideo( CBLocation location )
		{
			Debug.Log( "didCacheRewardedVideo: " + location );
			OnReady();
		}	


		void didPauseClickForConfirmation()
		{
			Debug.Log( "didPauseClickForConfirmation called" );
		}			
		
		#endregion
	}
}
