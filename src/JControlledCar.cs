using UnityEngine;

/// <summary>
/// The level's car. Only what the end-of-level screen reads: the level just finished and its finish time.
/// </summary>
public class JControlledCar : MonoBehaviour {

	public static int currentlevel;
	public static float timeseconds;
}
