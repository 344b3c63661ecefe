using UnityEngine;
using Xunit;

/// <summary>
/// Each test opens its screen through the start's own methods. One class, so the tests run one at a
/// time: the engine stand-in holds a single open scene.
/// </summary>
public class ScreenTests {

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
}
