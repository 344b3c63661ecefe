using UnityEngine;

/// <summary>
/// The truck selection scene's script: kklevelname is the level chosen to play after it.
/// </summary>
public class selectlevel : MonoBehaviour {

	public static string kklevelname;
}
