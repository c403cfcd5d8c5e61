using UnityEngine;

public class FastSetting : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Keeps this object across scene loads, and the screen never dims while the game runs.
		DontDestroyOnLoad (this);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
