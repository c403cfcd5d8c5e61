/*
 * Static helpers over the Unity Ads placements video and rewardedVideo. Each show call plays only
 * when its placement is ready and otherwise does nothing. The private constructor blocks
 * instances.
 */
using UnityEngine;

public class unityADS
{
	public GameObject AdPanel;
	public GameObject LoadingPanel;
	public GameObject AdWillShowPanel;

	public bool isInit;

	private unityADS()
	{
		
	}

	

	public static bool isReadyVideo()
	{
		return UnityEngine.Advertisements.Advertisement.IsReady("video");
	}
	public static bool isReadyRewardVideo()
	{
		return UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo");
	}
	public static void showAD()
	{
		if (isReadyVideo())
			UnityEngine.Advertisements.Advertisement.Show("video");
	}

	public static void showRewardedAD()
	{
		if (isReadyRewardVideo())
			UnityEngine.Advertisements.Advertisement.Show("rewardedVideo");
	}
}
