/*
 * Turns gameplay reports into achievement unlocks along two paths. The Mixie checks compare a play
 * count, play time, score, theme, grid or combo count against fixed thresholds and raise the
 * static MixieEarnedEvent for each threshold met, leaving subscribers to act on it. The play-count
 * and play-time checks first add to totals kept by SaveManager. TileMade instead maps a tile
 * number to a GameAchievements value, and SubmitAchievement unlocks it on Google Play through the
 * id table that GetAndroidAchievementId builds on first use. Thresholds are tested on every call,
 * so an achievement already met is raised again each time.
 */
using StandardAssets;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementManager
{
    /// <summary>
    /// Filled on the first call to GetAndroidAchievementId and reused afterwards; it holds one
    /// entry for each of the five GameAchievements values.
    /// </summary>
    private static Dictionary<GameAchievements, string> GameAchievementsAndroidIds;
    

    public enum GameAchievements
    {
        achievement_make_a_512_tile,
        achievement_make_a_1024_tile,
        achievement_make_a_2048_tile,
        achievement_make_a_4096_tile,
        achievement_make_a_8192_tile
    }
    public enum MixieAchievements
    {
        achievement_play_games_tier1,
        achievement_play_games_tier2,
        achievement_play_games_tier3,
        achievement_play_time_tier1,
        achievement_play_time_tier2,
        achievement_play_time_tier3,
        achievement_score_tier1,
        achievement_score_tier2,
        achievement_score_tier3,
        achievement_complete_tutorial,
        achievement_score_below_tier1,
        achievement_play_a_game_on_dark_theme,
        achievement_combine_tiles_tier1,
        achievement_get_points_in_first_minute_tier1,
        achievement_get_points_in_first_minute_tier2,
        achievement_play_a_game_on_5x5_grid
    }
    /// <summary>
    /// Every raise site checks for null first, so with no subscribers the checks do nothing.
    /// Subscribers must tolerate the same value arriving many times.
    /// </summary>
    public static event MixieEarnedHandler MixieEarnedEvent;



    /// <summary>
    /// Returns the Google Play id for a tile achievement and builds the lookup table on the first
    /// call. All five enum values are added, so a lookup never misses for a defined value.
    /// </summary>
    public static string GetAndroidAchievementId(GameAchievements achievement)
    {
        if (GameAchievementsAndroidIds == null)
        {
            GameAchievementsAndroidIds = new Dictionary<GameAchievements, string>();
            GameAchievementsAndroidIds.Add(GameAchievements.achievement_make_a_512_tile, "YOUR_ACHIEVEMENT_ID_512_TILE");
            GameAchievementsAndroidIds.Add(GameAchievements.achievement_make_a_1024_tile, "YOUR_ACHIEVEMENT_ID_1024_TILE");
            GameAchievementsAndroidIds.Add(GameAchievements.achievement_make_a_2048_tile, "YOUR_ACHIEVEMENT_ID_2048_TILE");
            GameAchievementsAndroidIds.Add(GameAchievements.achievement_make_a_4096_tile, "YOUR_ACHIEVEMENT_ID_4096_TILE");
            GameAchievementsAndroidIds.Add(GameAchievements.achievement_make_a_8192_tile, "YOUR_ACHIEVEMENT_ID_8192_TILE");
        }

        string id = string.Empty;

        // On a miss TryGetValue overwrites id with null, so an undefined value yields null rather
        // than the empty string set above.
        GameAchievementsAndroidIds.TryGetValue(achievement, out id);

        return id;
    }

    #region Achievement Check/Report Methods

    /// <summary>
    /// The count is incremented before it is read, so the call that makes it 10 raises tier1 and
    /// then tier2; at 50 or more, all three tiers are raised on each call.
    /// </summary>
    public static void ReportGamePlayed()
    {
        SaveManager.Instance.IncrementNumberOfGamesPlayed();

        int numberOfGamesPlayed = SaveManager.Instance.GetNumberOfGamesPlayed();

        if(numberOfGamesPlayed >= 1 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_play_games_tier1);
        }
        if(numberOfGamesPlayed >= 10 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_play_games_tier2);
        }
        if(numberOfGamesPlayed >= 50 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_play_games_tier3);
        }
    }
    /// <summary>
    /// minutes is added to the stored total first, and the thresholds are tested on the new total:
    /// 250 stored plus 60 gives 310, which raises tier1 and tier2.
    /// </summary>
    public static void ReportGameTimePlayed(int minutes)
    {
        SaveManager.Instance.AddToTotalTimePlayed(minutes);

        int totalMinutesPlayed = SaveManager.Instance.GetToTotalTimePlayed();

        if(totalMinutesPlayed >= 60 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_play_time_tier1);
        }
        if(totalMinutesPlayed >= 300 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_play_time_tier2);
        }
        if(totalMinutesPlayed >= 3000 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_play_time_tier3);
        }
    }
    /// <summary>
    /// Only the score passed in is compared, not any stored best; 30000 raises tier1 and tier2 but
    /// not tier3.
    /// </summary>
    public static void ReportScore(long score)
    {
        if(score >= 5000 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_score_tier1);
        }
        if(score >= 25000 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_score_tier2);
        }
        if(score >= 50000 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_score_tier3);
        }
    }
    public static void TutorialCompleted()
    {
        if(MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_complete_tutorial);
        }
    }
    /// <summary>
    /// Fires for any final score of 300 or less, including zero and negative values.
    /// </summary>
    public static void CheckEndScore(long score)
    {
        if(score <= 300 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_score_below_tier1);
        }
    }
    public static void ThemePlayedOn(ThemeManager.Themes theme)
    {
        if(theme == ThemeManager.Themes.Dark && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_play_a_game_on_dark_theme);
        }
    }
    public static void GridPlayedOn(LeaderboardManager.GridSize gridSize)
    {
        if(gridSize == LeaderboardManager.GridSize.leaderboard_5x5_grid && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_play_a_game_on_5x5_grid);
        }
    }
    public static void ComboCheck(int comboNumber)
    {
        if(comboNumber >= 15 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_combine_tiles_tier1);
        }
    }
    /// <summary>
    /// Both tiers share the 60-second limit, so 1600 points at 45 seconds raises tier1 and then
    /// tier2, while 1600 at 61 seconds raises neither.
    /// </summary>
    public static void ScoreTimeCheck(long score, float seconds)
    {
        if(score >= 1000 && seconds <= 60 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_get_points_in_first_minute_tier1);
        }
        if(score >= 1500 && seconds <= 60 && MixieEarnedEvent != null)
        {
            MixieEarnedEvent(MixieAchievements.achievement_get_points_in_first_minute_tier2);
        }
    }
    /// <summary>
    /// Only numbers 8 through 12 submit anything, each mapped to one tile achievement (8 to the 512
    /// tile, 12 to the 8192 tile); any other number is ignored.
    /// </summary>
    public static void TileMade(int number)
    {
        if(number == 8)
        {
            SubmitAchievement(GameAchievements.achievement_make_a_512_tile);
        }
        if(number == 9)
        {
            SubmitAchievement(GameAchievements.achievement_make_a_1024_tile);
        }
        if(number == 10)
        {
            SubmitAchievement(GameAchievements.achievement_make_a_2048_tile);
        }
        if(number == 11)
        {
            SubmitAchievement(GameAchievements.achievement_make_a_4096_tile);
        }
        if(number == 12)
        {
            SubmitAchievement(GameAchievements.achievement_make_a_8192_tile);
        }
    }

    #endregion

    /// <summary>
    /// Every submission is logged, but the Google Play unlock is skipped only when the saved
    /// connection state is CANCELED; any other saved state still attempts the unlock.
    /// </summary>
    private static void SubmitAchievement(GameAchievements achievement)
    {
        Debug.Log(string.Format("Achievement {0} Submitted!", achievement));

        if(SaveManager.Instance.LoadGooglePlayConnectionState() != GP_ConnectionResultCode.CANCELED)
        {
            GooglePlayManager.instance.UnlockAchievementById(GetAndroidAchievementId(achievement));
        }
    }

    /// <summary>
    /// The signature every MixieEarnedEvent subscriber must match.
    /// </summary>
    public delegate void MixieEarnedHandler(MixieAchievements earnedAchievement);
}
