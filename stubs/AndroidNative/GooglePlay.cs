// Stand-in for the Android Native plug-in's Google Play services (GooglePlayManager,
// GP_ConnectionResultCode), written from the game's callers: each request writes one line.
using UnityEngine;

/// <summary>Google Play connection results; the numbers are Google's, as the game saves them as ints.</summary>
public enum GP_ConnectionResultCode
{
	SIGN_IN_REQUIRED = 4,
	CANCELED = 13
}

namespace StandardAssets
{
	public class GooglePlayManager
	{
		public static readonly GooglePlayManager instance = new GooglePlayManager();

		public void UnlockAchievementById(string achievementId)
		{
			Debug.Log("GooglePlayManager.UnlockAchievementById: " + achievementId);
		}

		public void SubmitScore(string leaderboardName, long score)
		{
			Debug.Log("GooglePlayManager.SubmitScore: leaderboard=" + leaderboardName + ", score=" + score);
		}
	}
}
