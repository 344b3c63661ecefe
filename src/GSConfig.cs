/// <summary>
/// Google service state shared between scenes.
/// </summary>
public class GSConfig {

	public static bool isSignG;
}
