using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for one screen. It opens the screen on an empty scene with one
/// object for every name that the screen looks up, runs its frames, delivers taps and prints what it did.
///   levelcomplete LEVEL SECONDS [ACTION...]
///   store [ACTION...]
/// An ACTION is the name of an element to tap, or signin (the sign-in plug-in reports success).
/// </summary>
public static class Scene {

	public static readonly string[] levelcompleteNames = { "BG", "levelcompleteboard", "nextlevel", "home", "mgames", "retry", "fb",
		"innerbox", "lBorad", "google", "Achievements", "medalbronze", "medalsilver", "medalgold", "cyrerex" };
	public static readonly string[] storeNames = { "home", "title", "innerbox", "cyrerex" };

	static T Open<T> (string[] names) where T : MonoBehaviour, new()
	{
		Player.Open ();
		foreach (string name in names) {
			GUITexture element = new GameObject (name).AddComponent<GUITexture> ();
			element.texture = new Texture2D ();
			element.pixelInset = new Rect (0, 0, 256, 128);
		}
		return new GameObject (typeof (T).Name).AddComponent<T> ();
	}

	/// <summary>Opens the end-of-level screen as the finished level leaves it.</summary>
	public static Levelcomplete OpenLevelcomplete (int level, float seconds)
	{
		JControlledCar.currentlevel = level;
		JControlledCar.timeseconds = seconds;
		Levelcomplete screen = Open<Levelcomplete> (levelcompleteNames);
		screen.GsignedIn = new Texture2D ();
		return screen;
	}

	public static Store OpenStore () => Open<Store> (storeNames);

	public static void Run (float seconds)
	{
		for (float end = Time.time + seconds; Time.time < end;)
			Player.Frame ();
	}

	/// <summary>Taps the centre of the element's screen rectangle and runs that frame; false when the screen has no such element.</summary>
	public static bool Tap (string name)
	{
		GameObject element = GameObject.Find (name);
		if (element == null || element.guiTexture == null)
			return false;
		Rect r = element.guiTexture.GetScreenRect ();
		Player.Frame (new Vector3 (r.x + r.width / 2, r.y + r.height / 2, 0));
		return true;
	}

	/// <summary>The sign-in plug-in reports success to the screen's object, then a frame runs.</summary>
	public static void SignIn (MonoBehaviour screen)
	{
		screen.gameObject.SendMessage ("authenticationSucceededEvent", "signed in");
		Player.Frame ();
	}

	static int Main (string[] args)
	{
		bool levelcomplete = args.Length >= 3 && args [0] == "levelcomplete";
		if (!levelcomplete && (args.Length < 1 || args [0] != "store")) {
			Console.Error.WriteLine ("usage: levelcomplete LEVEL SECONDS [ACTION...] | store [ACTION...]");
			return 2;
		}
		MonoBehaviour screen = levelcomplete ? OpenLevelcomplete (int.Parse (args [1]), float.Parse (args [2])) : OpenStore ();
		Run (3);
		for (int i = levelcomplete ? 3 : 1; i < args.Length; i++) {
			Console.WriteLine ("> " + args [i]);
			if (args [i] == "signin")
				SignIn (screen);
			else if (!Tap (args [i]))
				Console.WriteLine ("no element named " + args [i] + " on this screen");
		}
		foreach (string name in levelcomplete ? levelcompleteNames : storeNames)
			Console.WriteLine (name + " " + GameObject.Find (name).guiTexture.GetScreenRect ());
		Console.WriteLine ("labels: " + string.Join (" | ", GUI.drawn));
		if (levelcomplete)
			Console.WriteLine ("google shows signed in: " + (GameObject.Find ("google").guiTexture.texture == ((Levelcomplete)screen).GsignedIn));
		Console.WriteLine ("Loading.levelName: " + Loading.levelName + ", selectlevel.kklevelname: " + selectlevel.kklevelname);
		Console.WriteLine ("stored Score: " + PlayerPrefs.GetInt (gameEnum.Score) + ", LevelsUnlocked: " + PlayerPrefs.GetInt (gameEnum.LevelsUnlocked));
		return 0;
	}
}
