using UnityEngine;
using Xunit;

/// <summary>
/// Each test opens its screen through the start's own methods. One class, so the tests run one at a
/// time: the engine stand-in holds a single open scene.
/// </summary>
public class ScreenTests {

	/// <summary>
	/// x and y are screen fractions scaled by the 800 x 480 screen; for example, 0.88 gives 704 px.
	/// Scene gives every element a 256 x 128 inset, so the 160 x 80 default passes only if the
	/// screen set its own size.
	/// </summary>
	static void AssertAt (string name, float x, float y, float width = 160, float height = 80)
	{
		Rect r = GameObject.Find (name).guiTexture.GetScreenRect ();
		Assert.Equal (x * Screen.width, r.x, 0.01);
		Assert.Equal (y * Screen.height, r.y, 0.01);
		Assert.Equal (width, r.width);
		Assert.Equal (height, r.height);
	}

	[Fact]
	public void LevelcompleteLayout ()
	{
		Scene.OpenLevelcomplete (3, 25);
		Scene.Run (3);
		AssertAt ("BG", 0, 0, 800, 480);
		AssertAt ("levelcompleteboard", 0.1f, 0.15f);
		AssertAt ("nextlevel", 0.42f, 0.22f);
		AssertAt ("home", 0.88f, 0.75f);
		AssertAt ("mgames", 0.652f, 0.22f);
		AssertAt ("retry", 0.22f, 0.22f);
		AssertAt ("fb", 0.525f, 0.35f);
		AssertAt ("innerbox", 0, 0.079f);
		AssertAt ("lBorad", 0.28f, 0);
		AssertAt ("google", 0.15f, 0.1f);
		AssertAt ("Achievements", 0.15f, 0);
		AssertAt ("cyrerex", 0.75f, 0.05f);
	}

	[Fact]
	public void StoreLayout ()
	{
		Scene.OpenStore ();
		Scene.Run (3);
		AssertAt ("home", 0.48f, 0.04f);
		AssertAt ("title", 0.455f, 0.8f);
		AssertAt ("innerbox", 0.27f, 0.17f);
		AssertAt ("cyrerex", 0.75f, 0.05f);
	}

	[Fact]
	public void GradingGivesMedalScoreAndBonusAndSlidesInOnlyThatMedal ()
	{
		// The -60 second case expects Silver. Medals that were not earned are expected at x = 2,
		// which is 1600 px and off the 800-pixel screen.
		foreach (var (seconds, medal, points) in new[] { (25f, "Gold", "500"), (30f, "Silver", "200"),
			(120f, "Bronze", "100"), (-60f, "Silver", "200") }) {
			Scene.OpenLevelcomplete (1, seconds);
			Scene.Run (3);
			Assert.Equal (new[] { medal, points, points }, GUI.drawn.GetRange (0, 3));
			foreach (string other in new[] { "Gold", "Silver", "Bronze" })
				if (other == medal)
					AssertAt ("medal" + other.ToLower (), 0.6f, 0.48f);
				else
					AssertAt ("medal" + other.ToLower (), 2, 0.33f);
		}
	}

	[Fact]
	public void CompletionBanksScoreAndPanelShowsTheStoredTotal ()
	{
		// The stored score is read first because PlayerPrefs.txt keeps earlier totals.
		int before = PlayerPrefs.GetInt (gameEnum.Score);
		Scene.OpenLevelcomplete (1, 130);
		Scene.Run (3);
		Assert.Equal (before + 200, PlayerPrefs.GetInt (gameEnum.Score));
		Assert.Equal ((before + 200).ToString (), GUI.drawn [3]);
	}

	[Fact]
	public void CompletionUnlocksTheNextLevelAndNeverLowersIt ()
	{
		// Adding 5 to the stored unlock puts this level above it. Reopening at level 1 then checks
		// that the value is not lowered.
		int level = PlayerPrefs.GetInt (gameEnum.LevelsUnlocked) + 5;
		Scene.OpenLevelcomplete (level, 25);
		Scene.Run (0.01f);
		Assert.Equal (level + 1, PlayerPrefs.GetInt (gameEnum.LevelsUnlocked));
		Scene.OpenLevelcomplete (1, 25);
		Scene.Run (0.01f);
		Assert.Equal (level + 1, PlayerPrefs.GetInt (gameEnum.LevelsUnlocked));
	}

	[Fact]
	public void ScorePanelIsDrawnAfterTwoSeconds ()
	{
		Scene.OpenLevelcomplete (1, 25);
		// GUI.drawn is cleared every frame, so it holds only the last frame's labels. Frames are
		// 1/30 s apart, so 1.95 s ends before 2 s and the next 0.1 s crosses it.
		Scene.Run (1.95f);
		Assert.Empty (GUI.drawn);
		Scene.Run (0.1f);
		Assert.Equal (4, GUI.drawn.Count);
	}

	[Fact]
	public void GoogleButtonShowsSignedIn ()
	{
		// GSConfig.isSignG is static and outlives screens, so it is reset here; the second open
		// checks that it carries into a new screen.
		GSConfig.isSignG = false;
		Levelcomplete screen = Scene.OpenLevelcomplete (1, 25);
		Scene.Run (3);
		Assert.NotSame (screen.GsignedIn, GameObject.Find ("google").guiTexture.texture);
		Scene.SignIn (screen);
		Assert.True (GSConfig.isSignG);
		Assert.Same (screen.GsignedIn, GameObject.Find ("google").guiTexture.texture);

		screen = Scene.OpenLevelcomplete (1, 25);
		Scene.Run (0.01f);
		Assert.Same (screen.GsignedIn, GameObject.Find ("google").guiTexture.texture);
	}

	[Fact]
	public void LevelcompleteTapsRoute ()
	{
		Scene.OpenLevelcomplete (3, 25);
		Scene.Run (3);
		Scene.Tap ("home");
		// [^1] is the newest request.
		Assert.Equal ("LoadLevel controlspage", Application.asked [^1]);
		Scene.Tap ("retry");
		Assert.Equal ("Level3", Loading.levelName);
		Assert.Equal ("LoadLevel Loading", Application.asked [^1]);
		Scene.Tap ("nextlevel");
		Assert.Equal (("Level4", "Level4"), (Loading.levelName, selectlevel.kklevelname));
		Assert.Equal ("LoadLevel TruckSelection", Application.asked [^1]);
		Scene.Tap ("mgames");
		Scene.Tap ("cyrerex");
		Scene.Tap ("lBorad");
		// The three earlier taps made requests 0 to 2, so indices 3 and 4 are the newest two.
		Assert.Equal (5, Application.asked.Count);
		Assert.All (Application.asked.GetRange (3, 2), a => Assert.StartsWith ("ExternalEval window.open('http", a));
	}

	[Fact]
	public void StoreTapsRoute ()
	{
		Scene.OpenStore ();
		Scene.Run (3);
		Scene.Tap ("home");
		Assert.Equal ("LoadLevel controlspage", Assert.Single (Application.asked));
		Scene.Tap ("cyrerex");
		Assert.Equal (2, Application.asked.Count);
		Assert.StartsWith ("ExternalEval window.open('http", Application.asked [1]);
	}
}
