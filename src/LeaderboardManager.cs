/*
 * Stores a score as the new local best for its grid when it beats the saved one, then submits it
 * to Google Play using the enum value's name as the leaderboard id.
 */
using UnityEngine;
using StandardAssets;

public static class LeaderboardManager 
{
    public enum GridSize
    {
        leaderboard_4x4_grid,
        leaderboard_5x5_grid
    }

    public static void SubmitScore(long score, GridSize leaderboard)
    {
        
        long lastHighscore = SaveManager.Instance.LoadHighScore(leaderboard);
        if(score > lastHighscore)
        {
            SaveManager.Instance.SaveHighScore(score, leaderboard);
        }

        // Sent on every call, even when the score did not beat the local best.
        GooglePlayManager.instance.SubmitScore(leaderboard.ToString(), score);
    }
}
