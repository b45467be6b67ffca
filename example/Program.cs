// Does the host's part that Unity plays for the scripts in src/: builds each scene in code in
// place of Unity's scene files, runs the frames, and takes a player's clicks and moves as typed
// commands, one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Length of every frame the host runs, in seconds; wait turns its seconds into a count of
	/// these, so "wait 2.9" runs Math.Round(2.9 * 60) = 174 frames.
	/// </summary>
	const float frame = 1 / 60f;

	/// <summary>
	/// Bus names in level order: Command's bus index picks entrance point index + 1, and Level
	/// gives bus i the wheels i * 4 to i * 4 + 3.
	/// </summary>
	static readonly string[] buses = { "Bus", "Bus2", "Bus3" };

	/// <summary>
	/// Main checks this before each read, so the line that quit the application is the last one
	/// run.
	/// </summary>
	static bool quit;

	static Program ()
	{
		// Set in the static constructor so the builder is in place whenever Command is first
		// reached, from Main or directly, before any frame has to build a scene.
		Engine.Builder = Build;
	}

	public static void Main ()
	{
		Application.quitting += () => quit = true;
		// LoadLevel only queues the scene; the frame Command runs after it clears the old objects
		// and builds the menu.
		Command ("load MainMenu");
		string line;
		while (!quit && (line = Console.ReadLine ()) != null)
			Command (line);
	}

	/// <summary>
	/// Runs one command; each but wait and show is followed by one frame.
	/// </summary>
	public static void Command (string line)
	{
		// Runs of spaces give no empty words; an empty line leaves verb empty and falls through to
		// the usage text.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "", arg = words.Length > 1 ? words[1] : null;
		// Index of the first active bus, or -1 when none is active or the scene has none, since a
		// missing object gives null and null == true is false.
		int bus = Array.FindIndex (buses, name => Find (name)?.activeSelf == true);
		if (verb == "load" && arg != null) {
			Application.LoadLevel (arg);
		} else if (verb == "set" && words.Length == 3) {
			PlayerPrefs.SetString (arg, words[2]);
		} else if (verb == "click" && arg != null) {
			// The menu holds playGame and the level holds GameButtons, so this takes whichever the
			// scene has; a third word goes to the method as its string argument, as in click Next
			// 2.
			GameObject buttons = Engine.Objects.FirstOrDefault (o => o.GetComponent<playGame> () != null || o.GetComponent<GameButtons> () != null);
			if (buttons == null)
				Console.WriteLine ("This scene has no buttons.");
			else
				buttons.SendMessage (arg, words.Length > 2 ? words[2] : null);
		} else if (verb == "drive" && bus >= 0 && (arg == "stand" || arg == "stop" || arg == "road")) {
			// road takes the wheels off any ground; stand and stop put them on that object's
			// collider, which GetGroundHit counts only while that object is active.
			Collider ground = arg == "road" ? null : Find (arg == "stand" ? "stopstand" : "stop1").GetComponent<Collider> ();
			foreach (WheelCollider wheel in Find (buses[bus]).GetComponents<WheelCollider> ())
				wheel.ground = ground;
		} else if (verb == "board" && bus >= 0) {
			// Boarding is the active bus's entrance touching the manager's trigger: for Bus2,
			// index 1, that is entrancepoint2's collider.
			Find ("passenger_stop_manage").SendMessage ("OnTriggerEnter", Find ("entrancepoint" + (bus + 1)).GetComponent<Collider> ());
		} else if (verb == "wait" && float.TryParse (arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			for (int i = 0; i < Math.Round (seconds / frame); i++)
				Engine.Frame (frame);
			// wait skips the extra frame the other commands add, so it runs exactly its counted
			// frames.
			return;
		} else if (verb == "show") {
			Show ();
			return;
		} else {
			Console.WriteLine ("usage: load NAME | set KEY VALUE | click METHOD [ARG] | drive stand|stop|road (in the level) | board (in the level) | wait SECONDS | show");
			return;
		}
		// One frame after each change lets a queued load happen and lets scripts react to the new
		// input.
		Engine.Frame (frame);
	}

	public static GameObject Find (string name)
	{
		return Engine.Objects.FirstOrDefault (o => o.name == name);
	}

	static void Show ()
	{
		Console.WriteLine ("scene: " + Application.loadedLevelName);
		foreach (GameObject o in Engine.Objects.Where (o => o.activeSelf && o.GetComponent<Text> () != null))
			Console.WriteLine (o.name + ": " + o.GetComponent<Text> ().text);
		Console.WriteLine ("up: " + string.Join (" ", new[] { "PauseUI", "levelcompleteGUI", "levelFailedGUI" }.Where (name => Find (name)?.activeSelf == true)));
		Console.WriteLine ("timeScale: " + Time.timeScale + ", audio paused: " + AudioListener.pause);
		Console.WriteLine ("load: " + PlayerPrefs.GetString ("load") + ", level: " + PlayerPrefs.GetInt ("level") + ", UserCoins: " + PlayerPrefs.GetInt ("UserCoins"));
		Console.WriteLine ("arrow: " + ArrowGPS.target?.name + ", passengers off: " + Engine.Objects.Count (o => o.name == "passengertoexit(Clone)"));
	}

	/// <summary>
	/// The engine's builder: makes the named scene, names matching without regard to case.
	/// </summary>
	public static void Build (string name)
	{
		// Lowercased, so load MainMenu and load mainmenu build the same scene.
		switch (name.ToLowerInvariant ()) {
		case "mainmenu":
			playGame menu = new GameObject ("Menu").AddComponent<playGame> ();
			menu.CoinsText = new GameObject ("CoinsText").AddComponent<Text> ();
			menu.RateUsURL = "https://example.com/rate";
			menu.MoreGamesURL = "https://example.com/more";
			break;
		case "loading":
			new GameObject ("Loading").AddComponent<loadingScript> ();
			break;
		case "5":
			Level ();
			break;
		// Frame has already cleared the old objects, so any other name leaves nothing in the
		// scene.
		default:
			Console.WriteLine ("Scene " + name + " is not part of this code: an empty scene.");
			break;
		}
	}

	/// <summary>
	/// Scene "5": the buses, the stand and the stop, the passengers, the timer and the buttons,
	/// joined as the inspector would join them.
	/// </summary>
	static void Level ()
	{
		GameObject manager = new GameObject ("passenger_stop_manage");
		manager.AddComponent<Animator> ();
		passenger_stop_manage level = manager.AddComponent<passenger_stop_manage> ();
		// Four passengers per stop, which is why a full stop takes four board commands.
		level.noofpassengers = 4;
		// Four wheels per bus in bus order: Bus3, index 2, gets wheels 8 to 11, which become mywc9
		// to mywc12.
		WheelCollider[] wheels = new WheelCollider[12];
		GameObject[] entrances = new GameObject[3], exits = new GameObject[3], bus = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			bus[i] = new GameObject (buses[i]);
			bus[i].AddComponent<Rigidbody> ();
			for (int w = 0; w < 4; w++)
				wheels[i * 4 + w] = bus[i].AddComponent<WheelCollider> ();
			bus[i].SetActive (i == 0);
			entrances[i] = new GameObject ("entrancepoint" + (i + 1));
			entrances[i].AddComponent<Collider> ();
			exits[i] = new GameObject ("exitpoint" + (i + 1));
			exits[i].transform.position = new Vector3 (2, 0, 20 + 5 * i);
		}
		level.Bus = bus[0]; level.Bus2 = bus[1]; level.Bus3 = bus[2];
		level.mywc = wheels[0]; level.mywc2 = wheels[1]; level.mywc3 = wheels[2]; level.mywc4 = wheels[3];
		level.mywc5 = wheels[4]; level.mywc6 = wheels[5]; level.mywc7 = wheels[6]; level.mywc8 = wheels[7];
		level.mywc9 = wheels[8]; level.mywc10 = wheels[9]; level.mywc11 = wheels[10]; level.mywc12 = wheels[11];
		// entrancepoint and entrancepoint1 are one object, as are exitpoint and exitpoint1 below.
		level.entrancepoint = level.entrancepoint1 = entrances[0]; level.entrancepoint2 = entrances[1]; level.entrancepoint3 = entrances[2];
		level.exitpoint = level.exitpoint1 = exits[0]; level.exitpoint2 = exits[1]; level.exitpoint3 = exits[2];
		level.stopstand = new GameObject ("stopstand");
		level.stopstand.AddComponent<Collider> ();
		level.stop1 = new GameObject ("stop1");
		level.stop1.AddComponent<Collider> ();
		level.stop1.transform.position = new Vector3 (0, 0, 20);
		// stop1 starts inactive, so drive stop gives the wheels no ground hit until something
		// activates it.
		level.stop1.SetActive (false);
		level.PassengerStands = new GameObject ("PassengerStands");
		level.BusStops = new GameObject ("BusStops");
		level.passengeronstop = new GameObject ("passengeronstop");
		// The stand sits at the origin, so this passenger is 3 units away; once FollowTarget is
		// enabled, its default speed of 1 brings it there after 3 seconds of scaled time.
		level.passengeronstop.transform.position = new Vector3 (3, 0, 0);
		FollowTarget walk = level.passengeronstop.AddComponent<FollowTarget> ();
		walk.target = level.stopstand.transform;
		walk.enabled = false;
		// Instantiate names its copies passengertoexit(Clone), the name show and the tests count
		// as passengers off.
		level.passengertoexit = new GameObject ("passengertoexit");
		level.passengertoexit.SetActive (false);
		level.nextpassneger = new GameObject ("nextpassneger");
		level.nextpassneger.transform.position = new Vector3 (0, 0, 40);
		level.nextpassneger.SetActive (false);
		level.nextpassnegercharacter = new GameObject ("nextpassnegercharacter");
		level.nextpassnegercharacter.SetActive (false);
		level.cureentstoppassneger = new GameObject ("cureentstoppassneger");
		level.levelcompleteGUI = new GameObject ("levelcompleteGUI");
		level.levelcompleteGUI.AddComponent<Text> ();
		level.levelcompleteGUI.AddComponent<UserCashGameUpdate> ();
		level.levelcompleteGUI.SetActive (false);
		level.levelFailedGUI = new GameObject ("levelFailedGUI");
		level.levelFailedGUI.SetActive (false);
		timeleft timer = new GameObject ("timer").AddComponent<timeleft> ();
		timer.timerLabel = new GameObject ("timerLabel").AddComponent<Text> ();
		// The timer gets the same two panels as the manager, so either script can raise them.
		timer.levelcompleteGUI = level.levelcompleteGUI;
		timer.levelFailedGUI = level.levelFailedGUI;
		GameButtons buttons = new GameObject ("Buttons").AddComponent<GameButtons> ();
		buttons.PauseUI = new GameObject ("PauseUI");
		buttons.PauseUI.SetActive (false);
		new GameObject ("arrow").AddComponent<ArrowGPS> ();
	}
}
