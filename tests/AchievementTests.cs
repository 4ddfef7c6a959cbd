/*
 * Exercises the game's achievement reports, mixie unlock popups, Google Play unlocks and
 * leaderboard submission, checking both the achievements raised on
 * AchievementManager.MixieEarnedEvent and the text written to the console. Every test starts from
 * TestGame.NewPlayer and a reset engine, with Console output captured in a StringWriter that Count
 * searches, and Dispose restores the original writer. Raised wraps one report call in a temporary
 * subscription, so it returns only what that call raised, in order. The Landing tests load that
 * scene with Host.Start and step game time with Host.Frames to watch the popup queue drain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Ach = AchievementManager.MixieAchievements;

/// <summary>J13: achievement reports, mixie unlocks, Google Play achievements and leaderboards.</summary>
public class AchievementTests : IDisposable
{
	/// <summary>
	/// Kept so Dispose can restore it, because xUnit builds a new instance for each test, and
	/// leaving the StringWriter installed would send later tests' output into this one.
	/// </summary>
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	public AchievementTests()
	{
		TestGame.NewPlayer();
		EngineHost.Reset();
		Console.SetOut(output);
	}

	public void Dispose() { Console.SetOut(console); }

	/// <summary>
	/// Regex.Escape makes characters such as '.', '!' or '(' match literally, and the result counts
	/// non-overlapping matches in everything written since the constructor.
	/// </summary>
	int Count(string text) { return Regex.Matches(output.ToString(), Regex.Escape(text)).Count; }

	static List<Ach> Raised(Action report)
	{
		List<Ach> raised = new List<Ach>();
		AchievementManager.MixieEarnedHandler handler = a => raised.Add(a);
		AchievementManager.MixieEarnedEvent += handler;
		report();
		// Unsubscribing keeps this handler from collecting the achievements of later calls, since
		// a test calls Raised many times on the same static event.
		AchievementManager.MixieEarnedEvent -= handler;
		return raised;
	}

	[Fact]
	public void EachReportRaisesEveryTierItReaches()
	{
		// Each of the first nine games raises tier1 again and the tenth adds tier2, so a report
		// raises every tier the new total meets, not only newly crossed ones.
		for (int i = 1; i < 10; i++)
			Assert.Equal(new[] { Ach.achievement_play_games_tier1 }, Raised(AchievementManager.ReportGamePlayed));
		Assert.Equal(new[] { Ach.achievement_play_games_tier1, Ach.achievement_play_games_tier2 }, Raised(AchievementManager.ReportGamePlayed));

		// Play time is expected to add up: 59 seconds raises nothing, one more makes 60 and
		// reaches tier1, and 2940 more makes 3000, reaching three tiers.
		Assert.Empty(Raised(() => AchievementManager.ReportGameTimePlayed(59)));
		Assert.Equal(new[] { Ach.achievement_play_time_tier1 }, Raised(() => AchievementManager.ReportGameTimePlayed(1)));
		Assert.Equal(new[] { Ach.achievement_play_time_tier1, Ach.achievement_play_time_tier2, Ach.achievement_play_time_tier3 },
			Raised(() => AchievementManager.ReportGameTimePlayed(2940)));

		Assert.Empty(Raised(() => AchievementManager.ReportScore(4999)));
		Assert.Equal(new[] { Ach.achievement_score_tier1, Ach.achievement_score_tier2 }, Raised(() => AchievementManager.ReportScore(25000)));
		Assert.Equal(3, Raised(() => AchievementManager.ReportScore(50000)).Count);

		Assert.Equal(new[] { Ach.achievement_score_below_tier1 }, Raised(() => AchievementManager.CheckEndScore(300)));
		Assert.Empty(Raised(() => AchievementManager.CheckEndScore(301)));
		Assert.Equal(new[] { Ach.achievement_play_a_game_on_dark_theme }, Raised(() => AchievementManager.ThemePlayedOn(ThemeManager.Themes.Dark)));
		Assert.Equal(new[] { Ach.achievement_play_a_game_on_5x5_grid }, Raised(() => AchievementManager.GridPlayedOn(LeaderboardManager.GridSize.leaderboard_5x5_grid)));
		Assert.Empty(Raised(() => AchievementManager.GridPlayedOn(LeaderboardManager.GridSize.leaderboard_4x4_grid)));
		Assert.Equal(new[] { Ach.achievement_combine_tiles_tier1 }, Raised(() => AchievementManager.ComboCheck(15)));
		Assert.Empty(Raised(() => AchievementManager.ComboCheck(14)));
		// 1000 points at exactly 60 seconds still counts, 1500 at 45 seconds reaches two tiers,
		// and at 61 seconds no score counts.
		Assert.Equal(new[] { Ach.achievement_get_points_in_first_minute_tier1 }, Raised(() => AchievementManager.ScoreTimeCheck(1000, 60f)));
		Assert.Equal(2, Raised(() => AchievementManager.ScoreTimeCheck(1500, 45f)).Count);
		Assert.Empty(Raised(() => AchievementManager.ScoreTimeCheck(5000, 61f)));
		Assert.Equal(new[] { Ach.achievement_complete_tutorial }, Raised(AchievementManager.TutorialCompleted));
	}

	static MixieInfo Mixie(Ach achievement)
	{
		return MasterMixieManager.thisMixieManager.mixieList.Find(m => m.achievementEarned == achievement);
	}

	[Fact]
	public void AReachedAchievementUnlocksItsMixieInTheLandingScene()
	{
		Host.Start("Landing");
		MasterMixieManager manager = UnityEngine.Object.FindObjectOfType<MasterMixieManager>();
		MixieInfo mixie = Mixie(Ach.achievement_complete_tutorial);

		// The mixie is queued during the report call itself, before any frame runs.
		AchievementManager.TutorialCompleted();
		Assert.Equal(new[] { mixie }, manager.mixieEarnedQueue);
		Host.Frames(0.5f);

		Assert.Equal(mixie.mixieName + " Mixie Unlocked!", manager.unlockLabel.GetComponent<UILabel>().text);
		Assert.Same(mixie.inGameMixieGameObject.GetComponent<SpriteRenderer>().sprite, manager.unlockImage.GetComponent<UI2DSprite>().sprite2D);
		Assert.True(SaveManager.Instance.MixieEarnedCheck(mixie.mixieType));
		// ShowNotificationTime plus three seconds gives the popup time to finish, after which the
		// queue is empty and the manager is idle.
		Host.Frames(manager.ShowNotificationTime + 3f);
		Assert.Empty(manager.mixieEarnedQueue);
		Assert.False(manager.doingMixieEarned);
	}

	[Fact]
	public void AMixieEarnedOrQueuedIsNotQueuedAgain()
	{
		Host.Start("Landing");
		MasterMixieManager manager = UnityEngine.Object.FindObjectOfType<MasterMixieManager>();
		MixieInfo mixie = Mixie(Ach.achievement_complete_tutorial);

		AchievementManager.TutorialCompleted();
		// This second call finds the mixie already queued, and the call after the popup finds it
		// earned, so the 'Adding Mixie' line is written once. Its trailing space keeps a mixie
		// whose name merely starts with this one's from being counted.
		AchievementManager.TutorialCompleted();
		Assert.Single(manager.mixieEarnedQueue);
		Host.Frames(manager.ShowNotificationTime + 3f);
		AchievementManager.TutorialCompleted();

		Assert.Empty(manager.mixieEarnedQueue);
		Assert.Equal(1, Count("Adding Mixie: " + mixie.mixieName + " "));
	}

	[Fact]
	public void UnlockPopupsShowOneAtATime()
	{
		Host.Start("Landing");
		MasterMixieManager manager = UnityEngine.Object.FindObjectOfType<MasterMixieManager>();
		MixieInfo first = Mixie(Ach.achievement_complete_tutorial);
		MixieInfo second = Mixie(Ach.achievement_play_games_tier1);
		UILabel label = manager.unlockLabel.GetComponent<UILabel>();

		AchievementManager.TutorialCompleted();
		AchievementManager.ReportGamePlayed();
		// After one ShowNotificationTime only the first popup shows and the second mixie is not
		// yet saved as earned, and the next wait lets the second take its turn.
		Host.Frames(manager.ShowNotificationTime);
		Assert.Equal(first.mixieName + " Mixie Unlocked!", label.text);
		Assert.False(SaveManager.Instance.MixieEarnedCheck(second.mixieType));

		Host.Frames(manager.ShowNotificationTime + 3f);
		Assert.Equal(second.mixieName + " Mixie Unlocked!", label.text);
		Assert.True(SaveManager.Instance.MixieEarnedCheck(second.mixieType));
		// A single DoMixieEarned line for the first mixie shows it was not shown again when the
		// second began.
		Assert.Equal(1, Count("DoMixieEarned Mixie: " + first.mixieName + "."));
	}

	[Fact]
	public void TileMadeUnlocksOnGooglePlayUnlessCanceled()
	{
		AchievementManager.TileMade(8);
		AchievementManager.TileMade(12);
		AchievementManager.TileMade(7);
		AchievementManager.TileMade(13);
		// Saving the CANCELED connection state is expected to stop the later TileMade(9) from
		// unlocking anything.
		SaveManager.Instance.SaveGooglePlayConnectionState(GP_ConnectionResultCode.CANCELED);
		AchievementManager.TileMade(9);

		// Of the five calls, only 8 and 13 unlock an achievement, and three write a 'Submitted!'
		// line.
		Assert.Equal(1, Count("UnlockAchievementById: YOUR_ACHIEVEMENT_ID_512_TILE"));
		Assert.Equal(1, Count("UnlockAchievementById: YOUR_ACHIEVEMENT_ID_8192_TILE"));
		Assert.Equal(2, Count("UnlockAchievementById"));
		Assert.Equal(3, Count(" Submitted!"));
	}

	[Fact]
	public void SubmitScoreKeepsOnlyAHigherScoreAndSubmitsEveryScore()
	{
		// The lower second score leaves the saved 4x4 high score at 500 and the 5x5 board at 0,
		// yet both scores are submitted.
		LeaderboardManager.SubmitScore(500, LeaderboardManager.GridSize.leaderboard_4x4_grid);
		LeaderboardManager.SubmitScore(200, LeaderboardManager.GridSize.leaderboard_4x4_grid);

		Assert.Equal(500, SaveManager.Instance.LoadHighScore(LeaderboardManager.GridSize.leaderboard_4x4_grid));
		Assert.Equal(0, SaveManager.Instance.LoadHighScore(LeaderboardManager.GridSize.leaderboard_5x5_grid));
		Assert.Equal(1, Count("leaderboard=leaderboard_4x4_grid, score=200"));
		Assert.Equal(2, Count("SubmitScore: "));
	}
}
