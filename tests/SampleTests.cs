using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SampleTests
{
	// Starts the behaviour on a new object as the engine does, then runs frames of 0.05 s.
	static GameObject Start<T>() where T : MonoBehaviour, new()
	{
		GameObject gameObject = new GameObject(typeof(T).Name);
		gameObject.AddComponent<T>();
		gameObject.SendMessage("Start");
		Time.deltaTime = 0.05f;
		return gameObject;
	}

	static void RunUntil(GameObject gameObject, ref float time, float until)
	{
		for (; time < until - 0.001f; time += Time.deltaTime)
			gameObject.SendMessage("Update");
	}

	[Fact]
	public void MoveSampleEasesTwoUnitsAlongXAndBackForever()
	{
		GameObject gameObject = Start<MoveSample>();
		float time = 0;
		// Seconds, then x: still before the delay, a quarter in (easeInOutExpo gives 1/64),
		// there, three quarters back, home, and out again.
		float[,] expected = { { 0.1f, 0 }, { 0.35f, 2f / 64 }, { 1.1f, 2 }, { 1.35f, 2 - 2f / 64 }, { 2.1f, 0 }, { 2.6f, 1 } };
		for (int i = 0; i < expected.GetLength(0); i++)
		{
			RunUntil(gameObject, ref time, expected[i, 0]);
			Assert.Equal(expected[i, 1], gameObject.transform.position.x, 2);
		}
	}

	[Fact]
	public void RotateSampleSwingsAQuarterTurnOnXWithOvershootAndBack()
	{
		GameObject gameObject = Start<RotateSample>();
		float time = 0;
		// easeInOutBack passes 90 degrees and comes back to it: 93.38 at nine tenths of the way.
		float[,] expected = { { 0.4f, 0 }, { 0.9f, 45 }, { 1.3f, 93.377f }, { 1.4f, 90 }, { 2.4f, 0 } };
		for (int i = 0; i < expected.GetLength(0); i++)
		{
			RunUntil(gameObject, ref time, expected[i, 0]);
			Assert.Equal(expected[i, 1], gameObject.transform.eulerAngles.x, 1);
			Assert.Equal(0, gameObject.transform.eulerAngles.y);
		}
	}

	[Fact]
	public void SampleInfoShowsItsTextAndOpensTheLinkOnlyWhenClicked()
	{
		const string link = "http://itween.pixelplacement.com";
		GameObject gameObject = Start<SampleInfo>();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Application.lastOpenedURL = null;
			gameObject.SendMessage("OnGUI");
			Assert.Null(Application.lastOpenedURL);
			Assert.Contains("iTween can spin", output.ToString());
			Assert.Contains("For full documentation and examples visit:\n[" + link + "]", output.ToString().Replace("\r", ""));

			GUILayout.clickedButton = link;
			gameObject.SendMessage("OnGUI");
			Assert.Equal(link, Application.lastOpenedURL);
		}
		finally
		{
			GUILayout.clickedButton = null;
			Console.SetOut(console);
		}
	}
}
