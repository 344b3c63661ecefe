using UnityEngine;

/// <summary>
/// The loading scene's script: levelName is the scene it loads.
/// </summary>
public class Loading : MonoBehaviour {

	public static string levelName;
}
