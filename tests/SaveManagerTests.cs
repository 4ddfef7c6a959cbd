/*
 * Checks that SaveManager's values reach the saved file. Each test starts a new player with an
 * empty data folder, writes through SaveManager, then drops that SaveManager and reads through a
 * new one, so a value passes only if it was written to the file. One test writes every store and
 * reads it back, and one reads every store with no keys present. One checks that disabling and
 * clearing remove keys. One covers counters, the longest combo, nullable toggles and a key written
 * as one type and read as another.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using GridSize = LeaderboardManager.GridSize;

/// <summary>J15: SaveManager's stores over Easy Save, read back by a new SaveManager from the file.</summary>
public class SaveManagerTests
{
	/// <summary>A new player: an empty saved-data folder and a fresh world.</summary>
	static SaveManager NewPlayer()
	{
		// TestGame.NewPlayer points NA2048_DATA_PATH at a fresh temporary folder and resets the
		// game's static fields to their snapshot, so no save from an earlier test can be seen.
		TestGame.NewPlayer();
		return Restart();
	}

	/// <summary>The next start: SaveManager made anew, so everything comes from the saved file.</summary>
	static SaveManager Restart()
	{
		EngineHost.Reset();
		// Setting the private static instance field to null by reflection stops the earlier
		// SaveManager from answering the reads that follow. The tests rely on SaveManager.Instance
		// then building a new one that reads the file.
		typeof(SaveManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return SaveManager.Instance;
	}

	/// <summary>
	/// Asks Easy Save directly, bypassing SaveManager, whether the raw key is in the file, so a
	/// deleted key can be told apart from one stored as false.
	/// </summary>
	static bool KeyExists(string key) => ES2.Exists(key, new ES2Settings(ES2Settings.SaveLocation.File));

	[Fact]
	public void EveryStoreSurvivesARestart()
	{
		SaveManager save = NewPlayer();
		save.TutorialCompleted(TutorialManager.TutorialType.HowToSwipe);
		save.SaveHighScore(1234, "Level1");
		save.SaveHighScore(5678L, GridSize.leaderboard_5x5_grid);
		// The cached level to load is the second argument. Creating the cache does not mark
		// LevelTutorial as passed, as the reads after the restart expect.
		save.CreateLevelToLoadCache("LevelTutorial", "Level1");
		save.SetTutorialLevelStatus("Level3Tutorial", true);
		save.EnablePowerUp(GameManager.PowerUpType.DestroyTiles);
		save.EnableMixie(GameManager.MixiePieces.Hungry);
		save.SetMixieEarned(GameManager.MixiePieces.Reptilly, true);
		save.SetMixieViewed(GameManager.MixiePieces.Reptilly, true);
		// Markers are kept per grid: only 4x4 gets one, so 5x5 must still read false after the
		// restart.
		save.AddSavedStateMarker(GridSize.leaderboard_4x4_grid);
		// Dark, 5x5 and CANCELED each differ from their defaults (Light, 4x4 and
		// SIGN_IN_REQUIRED), so reading them back proves they were stored rather than defaulted.
		save.SaveTheme(ThemeManager.Themes.Dark);
		save.SaveGridSize(GridSize.leaderboard_5x5_grid);
		save.SaveGooglePlayConnectionState(GP_ConnectionResultCode.CANCELED);
		save.Enable5x5Grid();
		save.EnableRemoveAds();
		// The ads countdown starts at 2, so this single call only uses up the not-yet-time call.
		// The true read after the restart depends on the decremented countdown having been saved.
		save.TimeToShowAds();
		save.SetTutorialStatusDone2048();
		// These values accumulate: two increments give 2 games, 45 + 15 gives 60 time played, and
		// moves of 10 + 5 give 15.
		save.IncrementNumberOfGamesPlayed();
		save.IncrementNumberOfGamesPlayed();
		save.AddToTotalTimePlayed(45);
		save.AddToTotalTimePlayed(15);
		save.DisableAppRateReminder();
		save.ReportCombo(7);
		save.ReportMoves(10);
		save.ReportMoves(5);
		save.ReportMerges(3);
		save.SetToggleState(ToggleState.StatesToToggle.Music, false);
		save.SetToggleState(ToggleState.StatesToToggle.Sound, true);
		save.SaveLevelPathState(3);

		save = Restart();
		Assert.True(save.CheckTutorialCompleted(TutorialManager.TutorialType.HowToSwipe));
		Assert.False(save.CheckTutorialCompleted(TutorialManager.TutorialType.HowToMergeATile));
		Assert.Equal(1234, save.LoadHighScore("Level1"));
		Assert.Equal(5678L, save.LoadHighScore(GridSize.leaderboard_5x5_grid));
		Assert.Equal("Level1", save.GetLevelToLoadFromCache());
		Assert.False(save.GetTutorialLevelStatus("LevelTutorial"));
		Assert.True(save.GetTutorialLevelStatus("Level3Tutorial"));
		Assert.True(save.PowerUpEnabledCheck(GameManager.PowerUpType.DestroyTiles));
		Assert.False(save.PowerUpEnabledCheck(GameManager.PowerUpType.Wildcard));
		Assert.True(save.MixieEnabledCheck(GameManager.MixiePieces.Hungry));
		Assert.True(save.MixieEarnedCheck(GameManager.MixiePieces.Reptilly));
		Assert.True(save.MixieViewedCheck(GameManager.MixiePieces.Reptilly));
		Assert.False(save.MixieEarnedCheck(GameManager.MixiePieces.Hungry));
		Assert.True(save.IsSavedStateExists(GridSize.leaderboard_4x4_grid));
		Assert.False(save.IsSavedStateExists(GridSize.leaderboard_5x5_grid));
		Assert.Equal(ThemeManager.Themes.Dark, save.LoadTheme());
		Assert.Equal(GridSize.leaderboard_5x5_grid, save.LoadGridSize());
		Assert.Equal(GP_ConnectionResultCode.CANCELED, save.LoadGooglePlayConnectionState());
		Assert.True(save.Is5x5GridEnabled());
		Assert.True(save.IsRemoveAdsEnabled());
		Assert.True(save.TimeToShowAds());
		Assert.True(save.GetTutorialStatus2048());
		Assert.Equal(2, save.GetNumberOfGamesPlayed());
		Assert.Equal(60, save.GetToTotalTimePlayed());
		Assert.False(save.IsAppRateReminderEnabled());
		Assert.Equal(7, save.GetLongestCombo());
		Assert.Equal(15, save.GetTotalMoves());
		Assert.Equal(3, save.GetTotalMerges());
		Assert.False(save.GetToggleState(ToggleState.StatesToToggle.Music));
		Assert.True(save.GetToggleState(ToggleState.StatesToToggle.Sound));
		Assert.Equal(3, save.LoadLevelPathState());
	}

	[Fact]
	public void MissingKeysGiveTheDocumentedDefaults()
	{
		SaveManager save = NewPlayer();
		// A new player has no keys, so each read falls back to its default: zero for counts and
		// scores, an empty string for the cache, false for flags, the Light theme, the 4x4 grid
		// and SIGN_IN_REQUIRED.
		Assert.False(save.CheckTutorialCompleted(TutorialManager.TutorialType.HowToSwipe2048));
		Assert.Equal(0, save.LoadHighScore("Level1"));
		Assert.Equal(0L, save.LoadHighScore(GridSize.leaderboard_4x4_grid));
		Assert.Equal(string.Empty, save.GetLevelToLoadFromCache());
		Assert.False(save.GetTutorialLevelStatus("LevelTutorial"));
		Assert.False(save.PowerUpEnabledCheck(GameManager.PowerUpType.BiggerTiles));
		Assert.False(save.MixieEnabledCheck(GameManager.MixiePieces.Reptilly));
		Assert.False(save.MixieViewedCheck(GameManager.MixiePieces.Reptilly));
		Assert.False(save.IsSavedStateExists(GridSize.leaderboard_4x4_grid));
		Assert.Equal(ThemeManager.Themes.Light, save.LoadTheme());
		Assert.Equal(GridSize.leaderboard_4x4_grid, save.LoadGridSize());
		Assert.Equal(GP_ConnectionResultCode.SIGN_IN_REQUIRED, save.LoadGooglePlayConnectionState());
		Assert.False(save.Is5x5GridEnabled());
		Assert.False(save.IsRemoveAdsEnabled());
		Assert.False(save.GetTutorialStatus2048());
		Assert.Equal(0, save.GetNumberOfGamesPlayed());
		Assert.Equal(0, save.GetToTotalTimePlayed());
		// The app rate reminder is the only flag checked here that defaults to on.
		Assert.True(save.IsAppRateReminderEnabled());
		Assert.Equal(0, save.GetLongestCombo());
		Assert.Equal(0, save.GetTotalMoves());
		Assert.Equal(0, save.GetTotalMerges());
		// GetToggleState returns a bool? that is null, not false, when the toggle was never set.
		Assert.Null(save.GetToggleState(ToggleState.StatesToToggle.ConserveBattery));
		Assert.Equal(0, save.LoadLevelPathState());
	}

	[Fact]
	public void DisablingDeletesTheKeysAndClearingTheCacheLeavesItEmpty()
	{
		SaveManager save = NewPlayer();
		save.Enable5x5Grid();
		save.EnableRemoveAds();
		save.AddSavedStateMarker(GridSize.leaderboard_4x4_grid);
		save.AddSavedStateMarker(GridSize.leaderboard_5x5_grid);
		save.CreateLevelToLoadCache("LevelTutorial", "Level1");

		// Disabling is expected to delete the key rather than write false, which KeyExists checks
		// against the file after the restart.
		save.Disable5x5Grid();
		save.DisableRemoveAds();
		// Only the 4x4 marker is removed, and the 5x5 one must survive, so removal works per grid.
		save.RemoveSavedStateMarker(GridSize.leaderboard_4x4_grid);
		save.ClearLevelToLoadCache();

		save = Restart();
		Assert.False(KeyExists("GRID_5X5_ENABLED_KEY__"));
		Assert.False(KeyExists("REMOVE_ADS_ENABLED_KEY__"));
		// The marker key is SAVED_STATE__ followed by the grid enum's name.
		Assert.False(KeyExists("SAVED_STATE__leaderboard_4x4_grid"));
		Assert.False(save.Is5x5GridEnabled());
		Assert.False(save.IsRemoveAdsEnabled());
		Assert.False(save.IsSavedStateExists(GridSize.leaderboard_4x4_grid));
		Assert.True(save.IsSavedStateExists(GridSize.leaderboard_5x5_grid));
		Assert.Equal(string.Empty, save.GetLevelToLoadFromCache());
	}

	[Fact]
	public void CountersCombosTogglesAndMismatchedTypes()
	{
		SaveManager save = NewPlayer();
		// The ads countdown starts at 2: the first call is not yet time, every later one is.
		Assert.False(save.TimeToShowAds());
		Assert.True(save.TimeToShowAds());
		Assert.True(save.TimeToShowAds());

		save.ReportCombo(5);
		// A shorter combo does not replace the record: 5 then 3 keeps 5, and a later 9 replaces
		// it.
		save.ReportCombo(3);
		Assert.Equal(5, save.GetLongestCombo());
		save.ReportCombo(9);
		Assert.Equal(9, save.GetLongestCombo());

		// Saved as bool?, read back as bool.
		save.SetToggleState(ToggleState.StatesToToggle.ConserveBattery, true);
		// The second call overwrites the first, and the value reads back as false, not null.
		save.SetToggleState(ToggleState.StatesToToggle.ConserveBattery, false);
		Assert.False(save.GetToggleState(ToggleState.StatesToToggle.ConserveBattery));

		// A scene named like a grid writes an int under the grid's key; the long read throws and gives 0.
		save.SaveHighScore(500, GridSize.leaderboard_4x4_grid.ToString());
		// The string overload reads the int back as 500 under the same key.
		Assert.Equal(500, save.LoadHighScore(GridSize.leaderboard_4x4_grid.ToString()));
		Assert.Equal(0L, save.LoadHighScore(GridSize.leaderboard_4x4_grid));
	}
}
