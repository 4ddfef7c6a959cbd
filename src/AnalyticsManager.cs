/// <summary>
/// Reports app and game events to Google Analytics through stateless static methods that callers
/// may invoke in any order. Each method picks a category and an action from the private enums,
/// turns them into text with ToString, and passes them with a label, and sometimes an integer
/// value, to GoogleAnalytics.Client.SendEventHit. For example, ThemeToggled with a theme sends
/// "LandingScreen", "ToggleTheme" and the theme's enum name. Methods with no detail to report send
/// string.Empty as the label. BuyProduct is the only method that also sends a transaction hit after
/// its event.
/// </summary>
public class AnalyticsManager
{
    /// <summary>
    /// Each member's name, produced by ToString, becomes the action text of an event, so renaming a
    /// member changes the reported text and separates it from events already sent under the old
    /// name.
    /// </summary>
    private enum Action
    {
        StartGame,
        ResetGame,
        StartNewGame,
        ResumeGame,
        DuringGame,
        InitializeTheme,  
        ToggleTheme,
        EndGame,
        StartTutorial,
        EndTutorial,
        CloseApp,
		InitializeGrid,
		ToggleGridSize,
		GoToLandingScreen,
        ShowRewardVideo,
        ClickOnMoreGames,
        ClickOnRemoveAds,
        ClickOnBuyGrid5x5,
        ClickOnTutorial,
        BuyIAP,
        BuyIAPFailed,
        ShowAdClicked,
        ShowAdFailed,
        ShowMoreGamesOpened,
        ShowMoreGamesFailed,
        ShowMoreGamesDismissed,
        ShowMoreGamesClosed,
        ShowAdDismissed,
        ShowAdClosed,
        ShowBackupAd,
        SwipeOnLandingScreen,
        UnlockMixie
    }

    /// <summary>
    /// Category names are sent as text the same way; each method below hard-codes one of these two
    /// categories.
    /// </summary>
    private enum Category
    {
        GamePlay,
        LandingScreen
    }

    /// <summary>
    /// ThemeToggled below sends the same category and label and differs only in the action, so the
    /// two cases stay distinguishable in reports.
    /// </summary>
    public static void ThemeInitialized(ThemeManager.Themes theme)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.InitializeTheme.ToString(),
            theme.ToString());
    }

    public static void ThemeToggled(ThemeManager.Themes theme)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.ToggleTheme.ToString(),
            theme.ToString());
    }

	/// <summary>
	/// The label is the GridSize enum name, so the same size yields the same label for both
	/// InitializeGrid and ToggleGridSize events.
	/// </summary>
	public static void GridInitialized(LeaderboardManager.GridSize gridSize)
	{
		GoogleAnalytics.Client.SendEventHit(
			Category.LandingScreen.ToString(),
			Action.InitializeGrid.ToString(),
			gridSize.ToString());
	}
	
	public static void GridToggled(LeaderboardManager.GridSize gridSize)
	{
		GoogleAnalytics.Client.SendEventHit(
			Category.LandingScreen.ToString(),
			Action.ToggleGridSize.ToString(),
			gridSize.ToString());
	}

    /// <summary>
    /// The label is the swipe direction's enum name as produced by ToString.
    /// </summary>
    public static void SwipeOnLandingScreen(SwipeManager.Swipe swipeDirection)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.SwipeOnLandingScreen.ToString(),
            swipeDirection.ToString());
    }

    #region Game Actions
    /// <summary>
    /// The label is passed through unchanged, so whatever the caller supplies, including null or
    /// empty, reaches the client as is.
    /// </summary>
    public static void StartGame(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(),
            Action.StartGame.ToString(),
            label);
    }

    /// <summary>
    /// StartNewGame and ResumeGame carry no detail, so they send string.Empty as the label.
    /// </summary>
    public static void StartNewGame()
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(), 
            Action.StartNewGame.ToString(),
            string.Empty);
    }

    public static void ResumeGame()
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(),
            Action.ResumeGame.ToString(),
            string.Empty);
    }

    /// <summary>
    /// Reported under the ResetGame action, so the method name and the sent action text differ.
    /// </summary>
    public static void RestartGame(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(),
            Action.ResetGame.ToString(),
            label);
    }

    public static void EndGame(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(),
            Action.EndGame.ToString(),
            label);
    }

    /// <summary>
    /// Same category and action as the one-argument overload plus an integer value; for example,
    /// EndGame("Score", 120) sends GamePlay, EndGame, "Score", 120.
    /// </summary>
    public static void EndGame(string label, int value)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(), 
            Action.EndGame.ToString(),
            label, 
            value);
    }

    /// <summary>
    /// DuringGame always carries a value, pairing a caller-chosen label with a number.
    /// </summary>
    public static void DuringGame(string label, int value)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(), 
            Action.DuringGame.ToString(),
            label, 
            value);
    }
    #endregion

    #region Tutorial Actions
    public static void StartTutorial()
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(),
            Action.StartTutorial.ToString(),
            string.Empty);
    }

    public static void EndTutorial()
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(),
            Action.EndTutorial.ToString(),
            string.Empty);
    }

    /// <summary>
    /// Uses the fixed label "Seconds Played" with the given count as the value, so EndTutorial(45)
    /// sends GamePlay, EndTutorial, "Seconds Played", 45; the parameterless overload sends the same
    /// action with an empty label and no value.
    /// </summary>
    public static void EndTutorial(int timeInTutorial)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(),
            Action.EndTutorial.ToString(),
            "Seconds Played",
            timeInTutorial);
    }
    #endregion

    /// <summary>
    /// Sent under the GamePlay category, even though the action concerns closing the app.
    /// </summary>
    public static void CloseApp(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(), 
            Action.CloseApp.ToString(),
            label);
    }

    #region UI
	/// <summary>
	/// Sent under GamePlay, although the action names the landing screen.
	/// </summary>
	public static void GoToLandingScreen(string label)
	{
		GoogleAnalytics.Client.SendEventHit(
			Category.GamePlay.ToString(), 
			Action.GoToLandingScreen.ToString(),
			label);
	}

    public static void ShowAdClicked(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(),
            Action.ShowAdClicked.ToString(),
            label);
    }

    /// <summary>
    /// These click events belong to LandingScreen and take no label, sending string.Empty.
    /// </summary>
    public static void ClickedOnMoreGames()
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.ClickOnMoreGames.ToString(),
            string.Empty);
    }

    public static void ShowRewardVideo()
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.ShowRewardVideo.ToString(),
            string.Empty);
    }

    public static void ClickedOnRemoveAds()
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.ClickOnRemoveAds.ToString(),
            string.Empty);
    }

    public static void ClickedOnBuyGrid5x5()
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.ClickOnBuyGrid5x5.ToString(),
            string.Empty);
    }

    public static void ClickedOnTutorial()
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(), 
            Action.ClickOnTutorial.ToString(), 
            string.Empty);
    }
    #endregion

    #region Monetisation
    /// <summary>
    /// Ad outcome events (failed, dismissed, closed, backup) use GamePlay, while the more-games
    /// outcomes below use LandingScreen, so filtering by category splits the two groups apart.
    /// </summary>
    public static void ShowAdFailed(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(),
            Action.ShowAdFailed.ToString(),
            label);
    }

    public static void ShowAdDismissed(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(), 
            Action.ShowAdDismissed.ToString(), 
            label);
    }

    public static void ShowAdClosed(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(), 
            Action.ShowAdClosed.ToString(), 
            label);
    }

    public static void ShowMoreGamesOpened(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(), 
            Action.ShowMoreGamesOpened.ToString(), 
            label);
    }

    public static void ShowMoreGamesFailed(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(), 
            Action.ShowMoreGamesFailed.ToString(), 
            label);
    }

    public static void ShowMoreGamesDismissed(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.ShowMoreGamesDismissed.ToString(),
            label);
    }

    public static void ShowMoreGamesClosed(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.ShowMoreGamesClosed.ToString(),
            label);
    }

    public static void ShowBackupAd(string label)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(),
            Action.ShowBackupAd.ToString(),
            label);
    }

    /// <summary>
    /// Sends two hits in order: first a LandingScreen/BuyIAP event labelled with the sku, then a
    /// transaction hit.
    /// </summary>
    public static void BuyProduct(string sku)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.BuyIAP.ToString(),
            sku);

        // The sku is the only caller data in this hit; every other argument is an empty string or
        // zero.
        GoogleAnalytics.Client.SendTransactionHit(
            sku,
            string.Empty,
            string.Empty,
            0,
            0,
            0);
    }

    /// <summary>
    /// Only an event is sent here and no transaction hit, so failed purchases appear solely under
    /// BuyIAPFailed with the sku as the label.
    /// </summary>
    public static void BuyProductFailed(string sku)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.LandingScreen.ToString(),
            Action.BuyIAPFailed.ToString(),
            sku);
    }
    #endregion

    /// <summary>
    /// The label is the MixiePieces enum name of the unlocked piece.
    /// </summary>
    public static void UnlockMixie(GameManager.MixiePieces mixieType)
    {
        GoogleAnalytics.Client.SendEventHit(
            Category.GamePlay.ToString(), 
            Action.UnlockMixie.ToString(),
            mixieType.ToString());
    }
}
