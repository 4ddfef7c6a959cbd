/*
 * Persists player progress and settings as key/value entries through ES2, with every entry written
 * to a file. Callers reach the methods through the lazily created Instance, whose first access
 * also runs ES2 initialization. Most keys are a fixed prefix joined to a scene name or to an enum
 * member's name, so one prefix covers a whole family of entries. Each read checks Exists first and
 * falls back to a default when the key is missing, so a fresh install reads as zero, false, empty
 * or a chosen default. Counters and totals are read, changed and written back in one method, so
 * nothing is cached in memory between calls.
 */
using UnityEngine;

public class SaveManager
{
    /// <summary>
    /// Holds the single shared object; it stays null until Instance is first read.
    /// </summary>
    private static SaveManager instance = null;
    /// <summary>
    /// Shared ES2 options used by almost every method, so those entries all go to the same file
    /// location.
    /// </summary>
    private ES2Settings settings = new ES2Settings (ES2Settings.SaveLocation.File);

    /// <summary>
    /// Prefix keys are joined to an enum's ToString or a scene name, e.g. "HIGHSCORE__" plus
    /// leaderboard_4x4_grid gives "HIGHSCORE__leaderboard_4x4_grid". Renaming an enum member or a
    /// scene changes its key, and values saved under the old name are no longer read.
    /// </summary>
    private string highScorePrefixKey = "HIGHSCORE__";
    private string tutorialPrefixKey = "TUT__";
    private string levelTutorialStatusKeyPrefix = "LEVEL_TUTORIAL_STATUS_KEY__";
    private string levelToLoadCacheKey = "LEVEL_TO_LOAD_CACHE__";
    private string powerUpPrefixKey = "POWER_UP_ENABLED__";
    private string mixiePrefixKey = "MIXIE_ENABLED__";
    private string savedStateKeyPrefix = "SAVED_STATE__";
    private string themeKey = "THEME_STATE__";
    private string gridSizeKey = "GRID_SIZE_STATE__";
    private string googlePlayConnectionStateKey = "GOOGLE_PLAY_CONNECTION_STATE__";
    private string grid5x5EnabledKey = "GRID_5X5_ENABLED_KEY__";
    private string removeAdsEnabledKey = "REMOVE_ADS_ENABLED_KEY__";
    private string levelTutorialStatus2048Key = "LEVEL_TUTORIAL_2048_KEY__";
    private string numberOfGamesPlayedKey = "NUMBER_OF_GAMES_PLAYED_KEY__";
    private string totalTimePlayedKey = "TOTAL_TIME_PLAYED_KEY__";
    private string appRateReminderKey = "APP_RATE_REMINDER_KEY__";
    private string timesBeforeShowingAdsKey = "TIMES_BEFORE_SHOWING_ADS_KEY__";
    private string mixieEarnedPrefixKey = "MIXIE_EARNED__";
    private string mixieViewedPrefixKey = "MIXIE_VIEWED__";
    private string highestComboKey = "HIGHEST_COMBO_KEY__";
    private string totalNumberOfMovesKey = "TOTAL_NUMBER_OF_MOVES_KEY__";
    private string totalNumberOfMergesKey = "TOTAL_NUMBER_OF_MERGES_KEY__";
    private string toggleStatePrefixKey = "TOGGLE_STATE__";

    public static SaveManager Instance
    {
        get
        {
            // The first access builds and initializes the object, and later accesses reuse it.
            // Init therefore runs once per process, before any ES2 call made through Instance.
            if (instance == null)
            {
                instance = new SaveManager ();
                instance.Init ();
            }
            
            return instance;
        }
    }

    /// <summary>
    /// SaveManager is a plain class, so Unity does not call Awake for it. Init calls ES2Init's
    /// Awake directly.
    /// </summary>
    private void Init ()
    {
        new ES2Init ().Awake ();
    }

    #region TUTORIAL METHODS

    /// <summary>
    /// Only ever writes true. No method here clears a completed tutorial.
    /// </summary>
    public void TutorialCompleted (TutorialManager.TutorialType tutorialKeyName)
    {
        string key = string.Format ("{0}{1}", tutorialPrefixKey, tutorialKeyName.ToString ());
        ES2.Save (true, key, settings);
    }

    public bool CheckTutorialCompleted (TutorialManager.TutorialType tutorialKeyName)
    {
        string key = string.Format ("{0}{1}", tutorialPrefixKey, tutorialKeyName.ToString ());
        // A tutorial that was never saved counts as not completed, and no load is attempted for
        // it.
        if (ES2.Exists (key, settings)) {
            return ES2.Load<bool> (key, settings);
        }
        return false;
    }

    #endregion

    #region SCORE METHODS

    /// <summary>
    /// Shares the HIGHSCORE__ prefix with the GridSize overload. Scene names and GridSize member
    /// names must stay distinct for the two to keep separate values.
    /// </summary>
    public void SaveHighScore (int highScore, string sceneName)
    {
        string key = string.Format ("{0}{1}", highScorePrefixKey, sceneName);
        ES2.Save (highScore, key, settings);
    }

    public int LoadHighScore (string sceneName)
    {
        int highScore = 0;
        string key = string.Format ("{0}{1}", highScorePrefixKey, sceneName);
        
        // Errors from Exists or Load are logged and swallowed, so a failed read returns 0, the
        // same as a missing score.
        try {
            if (ES2.Exists (key, settings)) {
                highScore = ES2.Load<int> (key, settings);
            }
        } catch (System.Exception e) {
            Debug.Log (string.Format ("For some reason high score for scene {0} didn't load", sceneName));
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
        
        return highScore;
    }

    #endregion

    #region LEVEL METHODS

    /// <summary>
    /// Static, unlike the other keys. It names the single slot that holds the level path value.
    /// </summary>
    static string splineAnimCustomValueKey = "SPLINE_ANIM_CUSTOM_VAL__";

    public void SaveLevelPathState (int customVal)
    {
        ES2.Save (customVal, splineAnimCustomValueKey, settings);
    }

    public int LoadLevelPathState ()
    {
        // Repeats the ES2 initialization on each call, in addition to the one Init made when the
        // singleton was created.
        new ES2Init ().Awake ();
        
        int returnResult = 0;
        
        try {
            if (ES2.Exists (splineAnimCustomValueKey, settings)) {
                returnResult = ES2.Load<int> (splineAnimCustomValueKey, settings);
            }
        } catch (System.Exception e) {
            Debug.Log ("For some reason custom value could not be retrieved.");
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
        
        return returnResult;
    }

    #endregion

    #region PREV AND NEXT LEVEL

    /// <summary>
    /// Seeds the tutorial status as false only when it is absent, so a tutorial already marked done
    /// is not reset. Every call then overwrites the cached main scene name.
    /// </summary>
    public void CreateLevelToLoadCache (string tutorialLevelSceneName, string mainLevelSceneName)
    {
        string key = string.Format ("{0}{1}", levelTutorialStatusKeyPrefix, tutorialLevelSceneName);
        if (!ES2.Exists (key, settings)) {
            ES2.Save (false, key, settings);
        }
        ES2.Save (mainLevelSceneName, levelToLoadCacheKey, settings);
    }

    /// <summary>
    /// Writes an empty string instead of deleting the key. GetLevelToLoadFromCache then returns
    /// empty both after a clear and when nothing was cached.
    /// </summary>
    public void ClearLevelToLoadCache ()
    {
        ES2.Save (string.Empty, levelToLoadCacheKey, settings);
    }
    
    /// <summary>
    /// Returns false for a missing key and for a failed read alike, so callers cannot tell the two
    /// cases apart.
    /// </summary>
    public bool GetTutorialLevelStatus (string tutorialLevelSceneName)
    {
        string key = string.Format ("{0}{1}", levelTutorialStatusKeyPrefix, tutorialLevelSceneName);
        
        try {
            if (ES2.Exists (key, settings)) {
                return ES2.Load<bool>(key, settings);
            }
        } catch (System.Exception e) {
            Debug.Log (string.Format ("For some reason level tutorial status for key {0} didn't load", key));
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
        
        return false;
    }

    /// <summary>
    /// The value is false on every path, so callers can't tell from it whether the save worked.
    /// Save errors are only logged.
    /// </summary>
    public bool SetTutorialLevelStatus(string tutorialLevelSceneName, bool statusToSave)
    {
        string key = string.Format ("{0}{1}", levelTutorialStatusKeyPrefix, tutorialLevelSceneName);
        try{
            ES2.Save(statusToSave, key, settings);
        } catch (System.Exception e) {
            Debug.Log (string.Format ("For some reason level tutorial status for key {0} didn't load", key));
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
        return false;
    }

    /// <summary>
    /// Starts from an empty string, which is also what a missing key or a failed read returns.
    /// </summary>
    public string GetLevelToLoadFromCache ()
    {
        string mainLevelSceneName = string.Empty;
        
        try {
            if (ES2.Exists (levelToLoadCacheKey, settings)) {
                mainLevelSceneName = ES2.Load<string> (levelToLoadCacheKey, settings);
            }
        } catch (System.Exception e) {
            Debug.Log (string.Format ("For some reason level cache for key {0} didn't load", levelToLoadCacheKey));
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
        
        return mainLevelSceneName;
    }
    #endregion
    
    #region POWER_UPS

    /// <summary>
    /// The key joins the prefix and the enum value through string.Format, which gives the member's
    /// name.
    /// </summary>
    public void EnablePowerUp (GameManager.PowerUpType powerUpType)
    {
        string key = string.Format ("{0}{1}", powerUpPrefixKey, powerUpType);
        
        try {
            ES2.Save (true, key, settings);
        } catch (System.Exception e) {
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
    }
    
    /// <summary>
    /// Unlocked power-ups are true entries. An absent key or a read error reports the power-up as
    /// disabled.
    /// </summary>
    public bool PowerUpEnabledCheck (GameManager.PowerUpType powerUpType)
    {
        bool retValue = false;
        string key = string.Format ("{0}{1}", powerUpPrefixKey, powerUpType);
        
        try {
            if (ES2.Exists (key, settings)) {
                retValue = ES2.Load<bool> (key, settings);
            }
        } catch (System.Exception e) {
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
        
        return retValue;
    }

    #endregion

    #region MIXIES

    /// <summary>
    /// Enabled, earned and viewed are kept under three separate prefixes, so each flag for a given
    /// mixie is set and read on its own.
    /// </summary>
    public void EnableMixie (GameManager.MixiePieces mixieType)
    {
        string key = string.Format ("{0}{1}", mixiePrefixKey, mixieType);
        
        try {
            ES2.Save (true, key, settings);
        } catch (System.Exception e) {
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
    }

    public bool MixieEnabledCheck (GameManager.MixiePieces mixieType)
    {
        bool retValue = false;
        string key = string.Format ("{0}{1}", mixiePrefixKey, mixieType);
        
        try {
            if (ES2.Exists (key, settings)) {
                retValue = ES2.Load<bool> (key, settings);
            }
        } catch (System.Exception e) {
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
        
        return retValue;
    }

    /// <summary>
    /// Unlike EnableMixie, this stores the given value, so it can also reset the flag to false.
    /// </summary>
    public void SetMixieEarned (GameManager.MixiePieces mixieType, bool earned)
    {
        string key = string.Format ("{0}{1}", mixieEarnedPrefixKey, mixieType);
        
        try {
            ES2.Save (earned, key, settings);
        } catch (System.Exception e) {
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
    }
    
    public bool MixieEarnedCheck (GameManager.MixiePieces mixieType)
    {
        bool retValue = false;
        string key = string.Format ("{0}{1}", mixieEarnedPrefixKey, mixieType);
        
        try {
            if (ES2.Exists (key, settings)) {
                retValue = ES2.Load<bool> (key, settings);
            }
        } catch (System.Exception e) {
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
        
        return retValue;
    }

    /// <summary>
    /// Stores the viewed flag as given, and false is allowed. MixieViewedCheck reads it back.
    /// </summary>
    public void SetMixieViewed (GameManager.MixiePieces mixieType, bool viewed)
    {
        string key = string.Format ("{0}{1}", mixieViewedPrefixKey, mixieType);
        
        try {
            ES2.Save (viewed, key, settings);
        } catch (System.Exception e) {
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
    }
    
    public bool MixieViewedCheck (GameManager.MixiePieces mixieType)
    {
        bool retValue = false;
        string key = string.Format ("{0}{1}", mixieViewedPrefixKey, mixieType);
        
        try {
            if (ES2.Exists (key, settings)) {
                retValue = ES2.Load<bool> (key, settings);
            }
        } catch (System.Exception e) {
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
        
        return retValue;
    }

    #endregion

    #region SAVED_STATE_METHODS

    /// <summary>
    /// The marker is just the key's existence. The stored true is never read back, because
    /// IsSavedStateExists only calls Exists.
    /// </summary>
    public void AddSavedStateMarker (LeaderboardManager.GridSize gridSize)
    {
        string key = string.Format ("{0}{1}", savedStateKeyPrefix, gridSize);
        ES2.Save (true, key, settings);
    }

    /// <summary>
    /// Deletes the key instead of saving false, because existence alone is what marks a saved
    /// state.
    /// </summary>
    public void RemoveSavedStateMarker (LeaderboardManager.GridSize gridSize)
    {
        string key = string.Format ("{0}{1}", savedStateKeyPrefix, gridSize);
        if (ES2.Exists (key, settings)) {
            ES2.Delete (key, settings);
        }
    }

    public bool IsSavedStateExists (LeaderboardManager.GridSize gridSize)
    {
        string key = string.Format ("{0}{1}", savedStateKeyPrefix, gridSize);
        return ES2.Exists (key, settings);
    }

    #endregion

    #region THEME AND GRID SIZE

    /// <summary>
    /// Stores the enum as its int value, so reordering or renumbering Themes changes what saved
    /// numbers mean on load.
    /// </summary>
    public void SaveTheme (ThemeManager.Themes theme)
    {
        // Builds its own settings object with the File location instead of using the shared field.
        // Theme and grid size use this pattern.
        ES2Settings es2Settings = new ES2Settings ();
        es2Settings.saveLocation = ES2Settings.SaveLocation.File;

        ES2.Save ((int)theme, themeKey, es2Settings);
    }

    public ThemeManager.Themes LoadTheme ()
    {
        ES2Settings es2Settings = new ES2Settings ();
        es2Settings.saveLocation = ES2Settings.SaveLocation.File;
              
        // Light is used when no theme has been saved yet.
        ThemeManager.Themes theme = ThemeManager.Themes.Light;
        if (ES2.Exists (themeKey, es2Settings)) {
            theme = (ThemeManager.Themes)ES2.Load<int> (themeKey, es2Settings);
        }

        return theme;
    }

    /// <summary>
    /// Stored as an int, so it depends on GridSize keeping its numeric values stable.
    /// </summary>
    public void SaveGridSize (LeaderboardManager.GridSize gridSize)
    {
        ES2Settings es2Settings = new ES2Settings ();
        es2Settings.saveLocation = ES2Settings.SaveLocation.File;
        
        ES2.Save ((int)gridSize, gridSizeKey, es2Settings);
    }

    public LeaderboardManager.GridSize LoadGridSize ()
    {
        ES2Settings es2Settings = new ES2Settings ();
        es2Settings.saveLocation = ES2Settings.SaveLocation.File;
        
        // The 4x4 leaderboard grid is the default before any grid size is saved.
        LeaderboardManager.GridSize gridSize = LeaderboardManager.GridSize.leaderboard_4x4_grid;
        if (ES2.Exists (gridSizeKey, es2Settings)) {
            gridSize = (LeaderboardManager.GridSize)ES2.Load<int> (gridSizeKey, es2Settings);
        }
        
        return gridSize;
    }

    #endregion

    #region HIGHSCORE

    /// <summary>
    /// Saves the score as a long, which LoadHighScore(GridSize) reads back with Load&lt;long&gt;.
    /// </summary>
    public void SaveHighScore (long highScore, LeaderboardManager.GridSize leaderboard)
    {
        string key = string.Format ("{0}{1}", highScorePrefixKey, leaderboard);
        ES2.Save (highScore, key, settings);
    }
    
    /// <summary>
    /// Read failures are logged and give 0, so a corrupt entry looks the same as no score.
    /// </summary>
    public long LoadHighScore (LeaderboardManager.GridSize leaderboard)
    {
        long highScore = 0;
        string key = string.Format ("{0}{1}", highScorePrefixKey, leaderboard);
        
        try {
            if (ES2.Exists (key, settings)) {
                highScore = ES2.Load<long> (key, settings);
            }
        } catch (System.Exception e) {
            Debug.Log (string.Format ("For some reason high score for grid size {0} didn't load", leaderboard));
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }
        
        return highScore;
    }

    #endregion

    #region GOOGLE_PLAY_CONNECTION_STATE_METHODS

    /// <summary>
    /// The connection result is stored as its int value and cast back on load.
    /// </summary>
    public void SaveGooglePlayConnectionState (GP_ConnectionResultCode connectionState)
    {
        ES2.Save ((int)connectionState, googlePlayConnectionStateKey, settings);
    }
    
    public GP_ConnectionResultCode LoadGooglePlayConnectionState ()
    {
        // SIGN_IN_REQUIRED is returned until a state has been saved. There is no try/catch here,
        // so a failed read reaches the caller.
        GP_ConnectionResultCode connectionState = GP_ConnectionResultCode.SIGN_IN_REQUIRED;
        if (ES2.Exists (googlePlayConnectionStateKey, settings)) {
            connectionState = (GP_ConnectionResultCode)ES2.Load<int> (googlePlayConnectionStateKey, settings);
        }
        
        return connectionState;
    }

    #endregion

    #region 5x5 GRID METHODS

    /// <summary>
    /// Enabling writes true, and disabling deletes the key, so the read falls back to false.
    /// </summary>
    public void Enable5x5Grid ()
    {
        ES2.Save (true, grid5x5EnabledKey, settings);
    }

    public void Disable5x5Grid ()
    {
        if (ES2.Exists (grid5x5EnabledKey, settings)) {
            ES2.Delete (grid5x5EnabledKey, settings);
        }
    }

    public bool Is5x5GridEnabled ()
    {
        bool isEnabled = false;
        
        if (ES2.Exists (grid5x5EnabledKey, settings)) {
            isEnabled = ES2.Load<bool> (grid5x5EnabledKey, settings);
        }
        
        return isEnabled;
    }

    #endregion

    #region REMOVE ADS

    /// <summary>
    /// Same pattern as the 5x5 grid flag: enabling writes true and disabling deletes the key.
    /// </summary>
    public void EnableRemoveAds ()
    {
        ES2.Save (true, removeAdsEnabledKey, settings);
    }

    public void DisableRemoveAds ()
    {
        if (ES2.Exists (removeAdsEnabledKey, settings)) {
            ES2.Delete (removeAdsEnabledKey, settings);
        }
    }

    public bool IsRemoveAdsEnabled ()
    {
        bool isEnabled = false;
        
        if (ES2.Exists (removeAdsEnabledKey, settings)) {
            isEnabled = ES2.Load<bool> (removeAdsEnabledKey, settings);
        }
        
        return isEnabled;
    }

    /// <summary>
    /// A countdown that starts at 2 when no value is saved and is lowered and saved on every call.
    /// The first call gives 1 and returns false. The second gives 0 and returns true. Later calls
    /// keep going negative and return true, since nothing in this class resets the count.
    /// </summary>
    public bool TimeToShowAds ()
    {
        int timesBeforeShowingAds = 2;
        if (ES2.Exists (timesBeforeShowingAdsKey, settings)) {
            timesBeforeShowingAds = ES2.Load<int> (timesBeforeShowingAdsKey, settings);
        }
        timesBeforeShowingAds--;
        ES2.Save (timesBeforeShowingAds, timesBeforeShowingAdsKey, settings);
        return timesBeforeShowingAds <= 0;
    }

    #endregion

    #region 2048 tutorial done

    /// <summary>
    /// Sets the flag that GetTutorialStatus2048 reads. Nothing in this class sets it back to false.
    /// </summary>
    public void SetTutorialStatusDone2048 ()
    {
        ES2.Save (true, levelTutorialStatus2048Key, settings);
    }

    public bool GetTutorialStatus2048 ()
    {
        // A missing key or a read error both report the tutorial as not done.
        try {
            if (ES2.Exists (levelTutorialStatus2048Key, settings)) {
                return ES2.Load<bool> (levelTutorialStatus2048Key, settings);
            }
        } catch (System.Exception e) {
            Debug.Log (string.Format ("Exception! {0}", e.ToString ()));
        }

        return false;
    }

    #endregion

    /// <summary>
    /// Read, add one, write back. Two callers interleaving between the load and the save would lose
    /// a count.
    /// </summary>
    public void IncrementNumberOfGamesPlayed ()
    {
        int timesPlayed = 0;
        if (ES2.Exists (numberOfGamesPlayedKey, settings)) {
            timesPlayed = ES2.Load<int> (numberOfGamesPlayedKey, settings);
        }
        timesPlayed += 1;
        ES2.Save (timesPlayed, numberOfGamesPlayedKey, settings);
    }

    public int GetNumberOfGamesPlayed ()
    {
        int timesPlayed = 0;
        if (ES2.Exists (numberOfGamesPlayedKey, settings)) {
            timesPlayed = ES2.Load<int> (numberOfGamesPlayedKey, settings);
        }

        return timesPlayed;
    }

    /// <summary>
    /// Adds the given amount as is, so it keeps a running sum. With the default unchecked
    /// arithmetic a large total would wrap around int.
    /// </summary>
    public void AddToTotalTimePlayed (int minutes)
    {
        int totalTimePlayed = 0;
        if (ES2.Exists (totalTimePlayedKey, settings)) {
            totalTimePlayed = ES2.Load<int> (totalTimePlayedKey, settings);
        }
        totalTimePlayed += minutes;
        ES2.Save (totalTimePlayed, totalTimePlayedKey, settings);
    }

    /// <summary>
    /// Returns the running sum from AddToTotalTimePlayed, or 0 before any has been added.
    /// </summary>
    public int GetToTotalTimePlayed ()
    {
        int totalTimePlayed = 0;
        if (ES2.Exists (totalTimePlayedKey, settings)) {
            totalTimePlayed = ES2.Load<int> (totalTimePlayedKey, settings);
        }
        
        return totalTimePlayed;
    }

    /// <summary>
    /// Saves false instead of deleting, because a missing key reads as enabled.
    /// </summary>
    public void DisableAppRateReminder ()
    {
        ES2.Save (false, appRateReminderKey, settings);
    }

    public void EnableAppRateReminder ()
    {
        ES2.Save (true, appRateReminderKey, settings);
    }

    /// <summary>
    /// The reminder is on by default until DisableAppRateReminder stores false.
    /// </summary>
    public bool IsAppRateReminderEnabled ()
    {
        bool isEnabled = true;
        
        if (ES2.Exists (appRateReminderKey, settings)) {
            isEnabled = ES2.Load<bool> (appRateReminderKey, settings);
        }
        
        return isEnabled;
    }

    /// <summary>
    /// Writes only when the new combo is strictly greater than the stored one. For example, with 5
    /// stored, reporting 5 changes nothing and reporting 6 saves 6.
    /// </summary>
    public void ReportCombo (int comboNumber)
    {
        if (comboNumber > GetLongestCombo ()) {
            ES2.Save (comboNumber, highestComboKey, settings);
        }
    }

    public int GetLongestCombo ()
    {
        int value = 0;
        
        if (ES2.Exists (highestComboKey, settings)) {
            value = ES2.Load<int> (highestComboKey, settings);
        }
        
        return value;
    }

    /// <summary>
    /// Adds to the stored total through GetTotalMoves, so a first report of 3 stores 3 and a later
    /// report of 4 stores 7.
    /// </summary>
    public void ReportMoves (int moves)
    {
        int totalMoves = GetTotalMoves ();
        totalMoves += moves;
        ES2.Save (totalMoves, totalNumberOfMovesKey, settings);
    }
    
    public int GetTotalMoves ()
    {
        int moves = 0;
        
        if (ES2.Exists (totalNumberOfMovesKey, settings)) {
            moves = ES2.Load<int> (totalNumberOfMovesKey, settings);
        }
        
        return moves;
    }

    /// <summary>
    /// Same running-total pattern as ReportMoves, kept under its own key.
    /// </summary>
    public void ReportMerges (int merges)
    {
        int totalMerges = GetTotalMerges ();
        totalMerges += merges;
        ES2.Save (totalMerges, totalNumberOfMergesKey, settings);
    }
    
    public int GetTotalMerges ()
    {
        int merges = 0;
        
        if (ES2.Exists (totalNumberOfMergesKey, settings)) {
            merges = ES2.Load<int> (totalNumberOfMergesKey, settings);
        }
        
        return merges;
    }

    /// <summary>
    /// The key is the prefix plus the StatesToToggle member name, and the value is written through
    /// Save&lt;bool?&gt;.
    /// </summary>
    public void SetToggleState (ToggleState.StatesToToggle stateType, bool state)
    {
        string key = string.Format ("{0}{1}", toggleStatePrefixKey, stateType);
        ES2.Save<bool?> (state, key, settings);
    }

    /// <summary>
    /// Returns null when the toggle has never been saved, so callers can tell "never set" from an
    /// explicit false and choose their own default.
    /// </summary>
    public bool? GetToggleState (ToggleState.StatesToToggle stateType)
    {
        bool? state = null;
        string key = string.Format ("{0}{1}", toggleStatePrefixKey, stateType);
        if (ES2.Exists (key, settings)) {
            state = ES2.Load<bool> (key, settings);
        }

        return state;
    }
}
