/*
 * Waits secondsToWait seconds after Start, timed from a start time cut to whole seconds, then
 * loads the scene named Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLogo : MonoBehaviour
{

	private int startTime;
	public int secondsToWait = 5;
	
	void Start ()
	{
		startTime = (int) Time.time;

	}
	
	
	void Update ()
	{
		if (Time.time - startTime >= secondsToWait) {

			Debug.Log("SceneManager.LoadScene(\"Start\");");
			SceneManager.LoadScene("Start");
		}
	}
}
