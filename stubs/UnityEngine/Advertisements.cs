// Stand-in for the ad service (UnityEngine.Advertisements): no ad is fetched or played; an ad is
// always ready and showing one prints its placement on standard output.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return true; }

		public static void Show(string placementId) { Console.WriteLine("Advertisement.Show " + placementId); }
	}
}
