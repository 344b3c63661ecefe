/// <summary>
/// PlayerPrefs key names.
/// </summary>
public class gameEnum {

	public const string Score = "Score";
	public const string LevelsUnlocked = "LevelsUnlocked";
}
