/*
 * Drives the example host through Program.Command and checks the scripts' results by finding
 * objects by name. Engine.Objects, PlayerPrefs, Time.timeScale and ArrowGPS.target are static and
 * carry over from one fact to the next. For that reason parallel runs are off, and each fact loads
 * its own scene and sets the prefs it reads. Level seeds the load and selectedbus prefs before
 * building scene 5.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays each job through the example's scenes and commands, as a player would.
/// </summary>
public class GameTests
{
	static void Level (string load, string bus = "bus1")
	{
		// Earlier facts can leave time stopped by a pause, a failure or a completed level.
		Time.timeScale = 1;
		PlayerPrefs.SetString ("load", load);
		PlayerPrefs.SetString ("selectedbus", bus);
		Program.Command ("load 5");
	}

	static bool[] ActiveBuses ()
	{
		return new[] { "Bus", "Bus2", "Bus3" }.Select (name => Program.Find (name).activeSelf).ToArray ();
	}

	[Fact]
	public void MenuShowsCoinsPlaysAndQuits ()
	{
		bool quit = false;
		Application.quitting += () => quit = true;
		PlayerPrefs.SetInt ("UserCoins", 120);
		Program.Command ("load MainMenu");
		Assert.Equal ("120", Program.Find ("CoinsText").GetComponent<Text> ().text);
		Program.Command ("click Quit");
		Assert.True (quit);
		Program.Command ("click Play");
		Assert.Equal ("PlayerSelection", Application.loadedLevelName);
		// PlayerSelection is not built here, so the frame after the load clears every object and
		// adds none.
		Assert.Empty (Engine.Objects);
	}

	[Fact]
	public void LoadingOpensTheLevelAfterThreeSecondsEvenFromAPause ()
	{
		Time.timeScale = 0;
		Program.Command ("load Loading");
		// 2.9 seconds is 174 frames; the extra 0.2 makes 186, just past three seconds.
		Program.Command ("wait 2.9");
		Assert.Null (Program.Find ("Bus"));
		Program.Command ("wait 0.2");
		Assert.NotNull (Program.Find ("Bus"));
	}

	static int PassengersOff ()
	{
		return Engine.Objects.Count (o => o.name == "passengertoexit(Clone)");
	}

	[Fact]
	public void LevelHoldsTheBusAtTheStandAndLetsOnePassengerOffASecond ()
	{
		PlayerPrefs.SetInt ("UserCoins", 30);
		Level ("1", "bus2");
		Assert.Equal (new[] { false, true, false }, ActiveBuses ());
		timeleft timer = Program.Find ("timer").GetComponent<timeleft> ();
		Rigidbody body = Program.Find ("Bus2").GetComponent<Rigidbody> ();
		Program.Command ("drive stand");
		float time = timer.time;
		Program.Command ("wait 1");
		Assert.True (body.isKinematic);
		// The timer stands still while the bus is held at the stand.
		Assert.Equal (time, timer.time);
		for (int i = 0; i < 4; i++) {
			Assert.True (body.isKinematic);
			Program.Command ("board");
		}
		Assert.False (body.isKinematic);
		Assert.Same (Program.Find ("stop1"), ArrowGPS.target);
		Program.Command ("drive stop");
		// 1.5 seconds is 90 frames, enough for one passenger at one a second.
		Program.Command ("wait 1.5");
		Assert.Equal (1, PassengersOff ());
		// A restart counts the level's drop-offs from zero again.
		foreach (string command in new[] { "click Restart", "drive stand", "board", "board", "board", "board", "drive stop", "wait 3.5" })
			Program.Command (command);
		// The restart's new scene dropped the earlier clone, so 3.5 seconds leaves three off.
		Assert.Equal (3, PassengersOff ());
		Assert.False (Program.Find ("levelcompleteGUI").activeSelf);
		Program.Command ("wait 1");
		Assert.Equal (4, PassengersOff ());
		// The fourth drop-off completes the level: time stops, the complete panel comes up, and
		// the coins go from 30 to 80.
		Assert.Equal (0, Time.timeScale);
		Assert.True (Program.Find ("levelcompleteGUI").activeSelf);
		Assert.Equal (80, PlayerPrefs.GetInt ("UserCoins"));
		Assert.Equal ("User Cash : 80", Program.Find ("levelcompleteGUI").GetComponent<Text> ().text);
		// Level 2 needs more than this stop's four: the bus goes on to the next stand.
		foreach (string command in new[] { "click Next 2", "drive stand", "board", "board", "board", "board", "drive stop", "wait 5" })
			Program.Command (command);
		Assert.Equal (4, PassengersOff ());
		Assert.False (Program.Find ("Bus2").GetComponent<Rigidbody> ().isKinematic);
		Assert.Same (Program.Find ("nextpassneger"), ArrowGPS.target);
		Assert.False (Program.Find ("levelcompleteGUI").activeSelf);
	}

	[Fact]
	public void TimerCountsDownFromTheLevelsTimeAndFailsTheLevel ()
	{
		Level ("1");
		Text label = Program.Find ("timerLabel").GetComponent<Text> ();
		Program.Command ("wait 0.5");
		// The waits add up to 61.5 seconds: 0.5 shows 0:59, 10.5 shows 0:49, and the rest runs
		// past the minute.
		Assert.Equal ("0:59", label.text);
		Program.Command ("wait 10");
		Assert.Equal ("0:49", label.text);
		Assert.False (Program.Find ("levelFailedGUI").activeSelf);
		Program.Command ("wait 51");
		Assert.True (Program.Find ("levelFailedGUI").activeSelf);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void ButtonsPauseResumeRestartNextAndMenu ()
	{
		Level ("1");
		GameObject pause = Program.Find ("PauseUI"), bus = Program.Find ("Bus");
		Program.Command ("click Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.True (pause.activeSelf);
		Program.Command ("click Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.False (pause.activeSelf);
		Program.Command ("click Restart");
		// The first argument is read before the assignment, so this compares the old bus with the
		// new one and keeps the new one for the next check.
		Assert.NotSame (bus, bus = Program.Find ("Bus"));
		Program.Command ("click Next 5");
		Assert.Equal (4, PlayerPrefs.GetInt ("level"));
		Assert.Equal ("2", PlayerPrefs.GetString ("load"));
		Assert.NotSame (bus, Program.Find ("Bus"));
		Program.Command ("click Menu");
		Assert.NotNull (Program.Find ("Menu"));
	}

	[Fact]
	public void UnknownBusKeepsTheInspectorsBus ()
	{
		Level ("1", "truck");
		Assert.Equal (new[] { true, false, false }, ActiveBuses ());
	}

	[Fact]
	public void NextAfterTheLastLevelGoesToTheMenuAndAnUnmatchedLoadStays ()
	{
		Level ("15");
		Program.Command ("click Next 16");
		Assert.NotNull (Program.Find ("Menu"));
		Level ("16");
		GameObject bus = Program.Find ("Bus");
		Program.Command ("click Next 17");
		// The same bus object means no new scene was loaded.
		Assert.Same (bus, Program.Find ("Bus"));
	}
}
