// The host's part, as Unity and PlayMaker would play it: a scene of the three iTween samples run
// frame by frame, then one PlayMaker state machine running the six Chartboost actions.
using ChartboostSDK;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

GameObject mover = new GameObject("Move");
mover.AddComponent<MoveSample>();
GameObject rotator = new GameObject("Rotate");
rotator.AddComponent<RotateSample>();
GameObject info = new GameObject("Info");
info.AddComponent<SampleInfo>();
GameObject[] scene = { mover, rotator, info };

foreach (GameObject gameObject in scene)
	gameObject.SendMessage("Start");
// The frame time is fixed at 0.02 s, so the 125 frames below cover 2.5 s of simulated time.
Time.deltaTime = 0.02f;
for (int frame = 1; frame <= 125; frame++)
{
	foreach (GameObject gameObject in scene)
		gameObject.SendMessage("Update");
	// Every fifth frame is 0.1 s apart, giving 25 position and angle lines from 0.10 s to 2.50 s.
	if (frame % 5 == 0)
		Debug.Log(string.Format("{0:0.00} s: move x = {1:0.000}, rotate x = {2:0.0} degrees", frame * Time.deltaTime, mover.transform.position.x, rotator.transform.eulerAngles.x));
}

Debug.Log("OnGUI, no click:");
info.SendMessage("OnGUI");
Debug.Log("OnGUI, link button clicked:");
// The stub GUILayout.Button returns true only for the button whose text equals clickedButton, so
// this pass clicks the link button.
GUILayout.clickedButton = "http://itween.pixelplacement.com";
info.SendMessage("OnGUI");
// Reset so that no later OnGUI pass sees a click.
GUILayout.clickedButton = null;

Debug.Log("Ad Fsm, the network giving ads:");
RunAdFsm();
Debug.Log("Ad Fsm, the network giving no ad:");
// The Chartboost stub's cache calls now all report failure. Its static cache still holds what the
// first run left there.
Chartboost.adsAvailable = false;
RunAdFsm();

static void RunAdFsm()
{
	// The Fsm matches transitions by these event instances, so the actions must be handed the same
	// objects the transitions use.
	FsmEvent success = new FsmEvent("success");
	FsmEvent fail = new FsmEvent("fail");
	Fsm fsm = new Fsm();
	// The first state added is the one Start enters.
	fsm.AddState("Cache more apps", new CB_CacheMoreApps { LocationMainMenu = true, successEvent = success, failEvent = fail });
	fsm.AddState("Cache rewarded video", new CB_CacheRewardedVideo { LocationLevelStart = true, successEvent = success, failEvent = fail });
	fsm.AddState("Has rewarded video", new CB_HasRewardedVideo { LocationLevelStart = true, successEvent = success, failEvent = fail });
	fsm.AddState("Cache interstitial", new CB_CacheInterstitial { LocationLevelComplete = true, successEvent = success, failEvent = fail });
	fsm.AddState("Has interstitial", new CB_HasInterstitial { LocationLevelComplete = true, successEvent = success, failEvent = fail });
	fsm.AddState("Show interstitial", new CB_ShowInterstitial { LocationLevelComplete = true, successEvent = success, failEvent = fail });
	// This state has no actions and no transitions, so the chain ends here.
	fsm.AddState("Interstitial shown");
	string[] steps = { "Cache more apps", "Cache rewarded video", "Has rewarded video", "Cache interstitial", "Has interstitial", "Show interstitial", "Interstitial shown" };
	// i + 1 < Length gives six passes, one for each state except the last. Each state gets a
	// success transition to the next state and a fail transition to its own "failed" state.
	for (int i = 0; i + 1 < steps.Length; i++)
	{
		fsm.AddState(steps[i] + " failed");
		fsm.AddTransition(steps[i], success, steps[i + 1]);
		fsm.AddTransition(steps[i], fail, steps[i] + " failed");
	}
	fsm.Start();
}
