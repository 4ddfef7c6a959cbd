// Stand-in for the Chartboost SDK (ChartboostSDK.Chartboost, CBLocation), written from the game's
// callers: no video is ever ready, and each request writes one line.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static bool hasRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost.hasRewardedVideo: location=" + location + " -> false (no video)");
			return false;
		}

		public static void showMoreApps(CBLocation location)
		{
			Debug.Log("Chartboost.showMoreApps: location=" + location);
		}
	}
}
