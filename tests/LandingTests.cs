/*
 * Drives the Landing scene through its controls and checks the saved state behind them: theme and
 * page, swipes, grid size and resume, play routing, stats, toggles, the mixie garden, a queued
 * unlock and the profile picture. TestGame.Run takes scripted steps such as taps, swipes and
 * loads. TestGame.Restart starts the game again so a test can see what the save carries over. Drag
 * feeds raw touches frame by frame to check swipe detection directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Grid = LeaderboardManager.GridSize;

/// <summary>The landing screen's jobs J1-J4, J7-J9 and J12 through the Landing scene as the example builds it.</summary>
public class LandingTests
{
	internal static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
	/// <summary>
	/// Uses activeInHierarchy, so an object counts as hidden when it or any parent is inactive.
	/// </summary>
	internal static bool Active(string name) { return Host.Find(name).activeInHierarchy; }
	static SaveManager Save { get { return SaveManager.Instance; } }

	static bool[] Pages(string theme)
	{
		return Enumerable.Range(0, 5).Select(i => Active(theme + "ThemePage" + i)).ToArray();
	}

	[Fact]
	public void J1_ThemeStartsLightSwapsPagesAndIsKeptOnTheNextStart()
	{
		string log = TestGame.Capture(() => TestGame.Start());
		Assert.Contains("action=InitializeTheme, label=Light", log);
		Assert.All(Pages("Light"), Assert.True);
		Assert.All(Pages("Dark"), Assert.False);

		TestGame.Run("tap:DarkThemeButton");
		Assert.All(Pages("Dark"), Assert.True);
		Assert.All(Pages("Light"), Assert.False);
		// The restart shows that the chosen theme is read back from the save.
		TestGame.Restart();
		Assert.Equal(ThemeManager.Themes.Dark, ThemeManager.theme);
		Assert.All(Pages("Dark"), Assert.True);

		// From Dark the toggle switches to Light and reports Light as the label.
		Assert.Contains("action=ToggleTheme, label=Light", TestGame.Run("tap:ThemeToggleButton"));
		Assert.All(Pages("Light"), Assert.True);
		TestGame.Run("tap:LightThemeButton");
		Assert.Equal(ThemeManager.Themes.Light, Save.LoadTheme());
	}

	static TweenPositionRelative Slide(string page, int group)
	{
		// Single fails unless exactly one tween on the page carries the group. In the swipes
		// below, group 2 slides a page out and group 1 slides one in.
		return Host.Find(page).GetComponents<TweenPositionRelative>().Single(t => t.tweenGroup == group);
	}

	[Fact]
	public void J2_SwipesStepBetweenPage0AndPage4WithTweensSoundAndHit()
	{
		TestGame.Start();
		Assert.Equal(ThemeManager.Pages.Page2, ThemeManager.page);
		string log = TestGame.Run("swipe:left");
		Assert.Equal(ThemeManager.Pages.Page3, ThemeManager.page);
		Assert.Contains("action=SwipeOnLandingScreen, label=Left", log);
		Assert.Contains("clip=PageSwoosh", log);
		// A left swipe moves Page2 out from 0.5 to -0.5 and Page3 in from 1.5 to 0.5. The settled
		// local x of -1080 for Page2 is one 1080 width to the left.
		Assert.Equal(new[] { 0.5f, -0.5f, 1.5f, 0.5f }, new[] { Slide("LightThemePage2", 2).from.x, Slide("LightThemePage2", 2).to.x, Slide("LightThemePage3", 1).from.x, Slide("LightThemePage3", 1).to.x });
		Assert.Equal(-1080f, Host.Find("LightThemePage2").transform.localPosition.x);
		Assert.Equal(0f, Host.Find("LightThemePage3").transform.localPosition.x);

		Assert.DoesNotContain("SwipeOnLandingScreen", TestGame.Run("swipe:left:SHORT"));
		Assert.Equal(ThemeManager.Pages.Page3, ThemeManager.page);
		TestGame.Run("swipe:right");
		Assert.Equal(new[] { 0.5f, 1.5f, -0.5f, 0.5f }, new[] { Slide("LightThemePage3", 2).from.x, Slide("LightThemePage3", 2).to.x, Slide("LightThemePage2", 1).from.x, Slide("LightThemePage2", 1).to.x });

		TestGame.Run("swipe:left", "swipe:left");
		Assert.Equal(ThemeManager.Pages.Page4, ThemeManager.page);
		// Page4 is the last page, so another left swipe changes nothing and sends no hit. Page0
		// likewise ignores right, and up and down never turn pages.
		Assert.DoesNotContain("SwipeOnLandingScreen", TestGame.Run("swipe:left"));
		TestGame.Run("swipe:right", "swipe:right", "swipe:right", "swipe:right");
		Assert.Equal(ThemeManager.Pages.Page0, ThemeManager.page);
		Assert.DoesNotContain("SwipeOnLandingScreen", TestGame.Run("swipe:right", "swipe:up", "swipe:down"));
		Assert.Equal(ThemeManager.Pages.Page0, ThemeManager.page);
	}

	static SwipeManager.Swipe Drag(float dx, float dy)
	{
		// The drag starts at 540,960 and the second touch moves by dx,dy; each phase gets its own
		// 0.1 s frame.
		Vector2 start = new Vector2(540f, 960f);
		SwipeManager.Swipe seen = SwipeManager.Swipe.None;
		foreach (Touch touch in new[] { new Touch { phase = TouchPhase.Began, position = start },
			new Touch { phase = TouchPhase.Moved, position = new Vector2(start.x + dx, start.y + dy) } })
		{
			Input.SetTouches(touch);
			EngineHost.RunFrame(0.1f);
			// The direction seen after the Moved frame is returned. The Ended touch and the
			// cleared touch list afterwards leave no touch behind for later frames.
			seen = SwipeManager.swipeDirection;
		}
		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = start });
		EngineHost.RunFrame(0.1f);
		Input.SetTouches();
		return seen;
	}

	[Fact]
	public void SwipeDirectionZonesAndMinimumLength()
	{
		TestGame.Start();
		// Vertical wins while |x| <= 0.7 of the normalised drag; the minimum is 3% of the width (32.4 px).
		Assert.Equal(SwipeManager.Swipe.Up, Drag(60f, 100f));
		Assert.Equal(SwipeManager.Swipe.Down, Drag(-60f, -100f));
		Assert.Equal(SwipeManager.Swipe.Right, Drag(100f, 60f));
		Assert.Equal(SwipeManager.Swipe.Left, Drag(-100f, -60f));
		Assert.Equal(SwipeManager.Swipe.None, Drag(-30f, 0f));
		Assert.Equal(SwipeManager.Swipe.Left, Drag(-33f, 0f));
	}

	static void AssertSelected(string selected, string other)
	{
		// A selected grid button is disabled with its label's red channel at 0.5; the other is
		// enabled at 1.
		Assert.False(Get<UIButton>(selected).isEnabled);
		Assert.Equal(0.5f, Host.Find(selected).GetComponentInChildren<UILabel>().color.r);
		Assert.True(Get<UIButton>(other).isEnabled);
		Assert.Equal(1f, Host.Find(other).GetComponentInChildren<UILabel>().color.r);
	}

	[Fact]
	public void J3_GridSizeSwapsButtonsSavesAndShowsHighScoresAndResume()
	{
		TestGame.Start();
		Save.SaveHighScore(2048L, Grid.leaderboard_4x4_grid);
		Save.SaveHighScore(512L, Grid.leaderboard_5x5_grid);
		Save.AddSavedStateMarker(Grid.leaderboard_4x4_grid);
		// The restart makes the scene read the saved scores and marker. The marker is for 4x4
		// only, so Resume shows for 4x4 and hides for 5x5.
		TestGame.Restart();
		Assert.Equal("2048", Get<UILabel>("Grid4x4HighScoreLabel").text);
		Assert.Equal("512", Get<UILabel>("Grid5x5HighScoreLabel").text);
		AssertSelected("Grid4x4Button", "Grid5x5Button");
		Assert.True(Active("ResumeButton"));

		TestGame.Run("tap:Grid5x5Button");
		AssertSelected("Grid5x5Button", "Grid4x4Button");
		Assert.False(Active("ResumeButton"));
		Assert.Equal(Grid.leaderboard_5x5_grid, Save.LoadGridSize());
		TestGame.Run("tap:GridToggleButton");
		AssertSelected("Grid4x4Button", "Grid5x5Button");
		Assert.True(Active("ResumeButton"));
		Assert.Equal(Grid.leaderboard_4x4_grid, Save.LoadGridSize());
	}

	[Fact]
	public void J4_PlayLoadsTheTutorialFirstUntilItIsDone()
	{
		TestGame.Start();
		TestGame.Run("tap:PlayButton");
		Assert.Equal("Tutorial2048", Application.loadedLevelName);
		// Before the tutorial is done, Play opens it and caches Grid4x4 as the level to load next.
		Assert.Equal("Grid4x4", Save.GetLevelToLoadFromCache());

		Save.SetTutorialStatusDone2048();
		TestGame.Restart();
		TestGame.Run("tap:PlayButton");
		Assert.Equal("Grid4x4", Application.loadedLevelName);
	}

	[Fact]
	public void J4_Grid5x5NeedsThePurchaseOrASavedGame()
	{
		TestGame.Start();
		Save.SetTutorialStatusDone2048();
		TestGame.Run("tap:Grid5x5Button", "tap:PlayButton");
		// Without the purchase, Play stays on Landing and shows the 5x5 popup.
		Assert.Equal("Landing", Application.loadedLevelName);
		Assert.True(Active("Grid5x5Popup"));
		Save.Enable5x5Grid();
		TestGame.Run("tap:PlayButton");
		Assert.Equal("Grid5x5", Application.loadedLevelName);

		// A restart's store check locks the unpaid grid again; a saved 5x5 game still resumes.
		Save.AddSavedStateMarker(Grid.leaderboard_5x5_grid);
		TestGame.Restart();
		Assert.False(Save.Is5x5GridEnabled());
		TestGame.Run("tap:ResumeButton");
		Assert.Equal("Grid5x5", Application.loadedLevelName);
	}

	[Fact]
	public void J4_NewGameAsksWhenASavedGameExistsAndOkRemovesIt()
	{
		TestGame.Start();
		Save.SetTutorialStatusDone2048();
		Save.AddSavedStateMarker(Grid.leaderboard_4x4_grid);
		TestGame.Restart();
		TestGame.Run("tap:PlayButton");
		Assert.True(Active("NewGamePopup"));
		Assert.Equal("Landing", Application.loadedLevelName);
		TestGame.Run("tap:NewGameCancelButton");
		Assert.True(Save.IsSavedStateExists(Grid.leaderboard_4x4_grid));

		TestGame.Run("tap:NewGameOkButton");
		Assert.Equal("Grid4x4", Application.loadedLevelName);
		Assert.False(Save.IsSavedStateExists(Grid.leaderboard_4x4_grid));
	}

	[Fact]
	public void J7_StatsPopupShowsTheSavedStatsWhenOpened()
	{
		TestGame.Start();
		for (int i = 0; i < 3; i++)
			Save.IncrementNumberOfGamesPlayed();
		Save.AddToTotalTimePlayed(90);
		Save.ReportCombo(7);
		Save.ReportMerges(40);
		Save.ReportMoves(120);
		Save.SaveHighScore(2048L, Grid.leaderboard_4x4_grid);
		Save.SaveHighScore(512L, Grid.leaderboard_5x5_grid);

		TestGame.Run("tap:StatsButton");
		string[] labels = { "GamesPlayed", "HoursPlayed", "LongestCombo", "TotalMerges", "MovesMade", "Highscore4x4", "Highscore5x5" };
		// AddToTotalTimePlayed(90) shows as 1.5 hours played, the value divided by 60; the other
		// labels echo the reported counts.
		Assert.Equal(new[] { "3", "1.5", "7", "40", "120", "2048", "512" }, labels.Select(l => Get<UILabel>(l + "Label").text));
	}

	[Fact]
	public void J8_TogglesStartFromTheSavedStateFlipSaveAndMute()
	{
		// The main theme starts unmuted at volume 0.6, with music and sound on and battery saving
		// off.
		Assert.Contains("AudioSource.Play: clip=MainTheme volume=0.6 pitch=1 loop=True mute=False", TestGame.Capture(() => TestGame.Start()));
		Assert.False(Active("MusicOffIcon"));
		Assert.True(Active("SoundOnIcon"));
		Assert.Equal(false, Save.GetToggleState(ToggleState.StatesToToggle.ConserveBattery));

		Assert.Contains("Music muted, sound on.", TestGame.Run("tap:MusicToggle"));
		Assert.True(Active("MusicOffIcon"));
		Assert.Equal(false, Save.GetToggleState(ToggleState.StatesToToggle.Music));
		// Muting music also mutes the persisting sound source, and all three toggles come back
		// from the save after the restart.
		Assert.True(SoundManagerRetriever.Instance.persistingSoundSource.mute);
		Assert.Contains("Music muted, sound muted.", TestGame.Run("tap:SoundToggle"));
		TestGame.Run("tap:ConserveBatteryToggle");

		TestGame.Restart();
		Assert.True(Active("MusicOffIcon"));
		Assert.False(Active("SoundOnIcon"));
		Assert.True(Active("ConserveBatteryOnIcon"));
		Assert.True(SoundManagerRetriever.Instance.persistingSoundSource.mute);
	}

	[Fact]
	public void J9_GardenShowsEarnedMixiesNewUntilSelected()
	{
		TestGame.Start();
		Assert.Equal(string.Empty, Get<UILabel>("MixieHungryLabel").text);
		// An unearned mixie has an empty label, a 0.25 left anchor and a placeholder child.
		// Tapping it shows its unlock hint, and the garden button stays at scale 1.
		Assert.Equal(0.25f, Get<UIWidget>("MixieHungry").leftAnchor.relative);
		Assert.NotNull(Host.Find("MixieHungry").transform.Find("UnearnedMixie(Clone)"));
		TestGame.Run("tap:MixieHungry");
		Assert.Equal("Play your first game.", Get<UILabel>("MixieUnlockLabel").text);
		Assert.Equal(1f, Host.Find("GardenButtonLight").transform.localScale.x);

		TestGame.Run("tap:UnlockAllMixiesButton");
		TestGame.Restart();
		Assert.Equal("NEW!", Get<UILabel>("MixieReptillyLabel").text);
		// After the unlock, Reptilly is new: it has a NEW! label and a 0.05 anchor, its
		// SpriteRenderer is off with the UI sprite shown instead, and the garden button is scaled
		// to 1.2 in both themes.
		Assert.Equal(0.05f, Get<UIWidget>("MixieReptilly").leftAnchor.relative);
		Transform mixie = Host.Find("MixieReptilly").transform.Find("Reptilly(Clone)");
		Assert.False(mixie.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal("Reptilly", mixie.GetComponentInChildren<UI2DSprite>().sprite2D.name);
		Assert.Equal(1.2f, Host.Find("GardenButtonLight").transform.localScale.x, 3);
		TestGame.Run("tap:DarkThemeButton");
		Assert.Equal(1.2f, Host.Find("GardenButtonDark").transform.localScale.x, 3);

		string log = TestGame.Run("tap:MixieReptilly");
		Assert.Contains("clip=MixieGiggle", log);
		Assert.Equal("Reptilly", Get<UILabel>("MixieReptillyLabel").text);
		Assert.StartsWith("Reptilly joined your garden", Get<UILabel>("MixieInfoLabel").text);
		// Selecting it plays the giggle, shows its name and story, and records it as viewed. That
		// record survives the restart, while Hungry is still new.
		Assert.True(Save.MixieViewedCheck(GameManager.MixiePieces.Reptilly));
		TestGame.Restart();
		Assert.Equal("Reptilly", Get<UILabel>("MixieReptillyLabel").text);
		Assert.Equal("NEW!", Get<UILabel>("MixieHungryLabel").text);

		// An earned mixie without a tween still shows its text when selected.
		UnityEngine.Object.DestroyImmediate(Host.Find("MixieHungry").GetComponentInChildren<ToggleTween>());
		TestGame.Run("tap:MixieHungry");
		Assert.StartsWith("Hungry came along", Get<UILabel>("MixieInfoLabel").text);
	}

	[Fact]
	public void J13_AnUnlockAfterLeavingTheLandingSceneIsQueuedOnlyByTheNewScene()
	{
		TestGame.Start();
		TestGame.Run("load:Tutorial2048");
		string log = TestGame.Capture(AchievementManager.TutorialCompleted);
		// Counting the matches catches an unlock that is added or reported twice; Assert.Single
		// needs exactly one of each.
		Assert.Single(Regex.Matches(log, "Adding Mixie: Reptilly"));
		Assert.Single(Regex.Matches(log, "action=UnlockMixie, label=Reptilly"));
	}

	[Fact]
	public void J12_FacebookButtonShowsAndThePictureNeedsAFacebookId()
	{
		TestGame.Start();
		Assert.True(Active("FacebookButton"));
		Assert.Null(Get<UnityEngine.UI.RawImage>("FacebookProfilePic").texture);

		PlayerInfo.FacebookId = "1234";
		PlayerInfo.ProfilePic = new byte[] { 1, 2, 3 };
		TestGame.Run("load:Landing");
		// With an id and picture bytes set, reloading the scene gives the raw image a texture.
		Assert.NotNull(Get<UnityEngine.UI.RawImage>("FacebookProfilePic").texture);
	}
}
