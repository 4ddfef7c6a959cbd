/*
 * Checks the analytics hit lines that AnalyticsManager's public static methods write to the
 * captured log. Hits runs one call under TestGame.Capture and keeps only the lines with the
 * analytics prefix. Argument supplies placeholder values so the methods can be invoked by
 * reflection. One test sweeps the methods for hit count and shape; the other pins the exact
 * category, action and label text for chosen calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>J14: each AnalyticsManager call sends one hit; BuyProduct also a transaction.</summary>
public class AnalyticsTests
{
	static string[] Hits(Action call)
	{
		// Trailing carriage returns are trimmed so the exact string comparisons also hold when the
		// log uses CRLF line ends.
		return TestGame.Capture(call).Split('\n').Where(line => line.StartsWith("GoogleAnalytics.")).Select(line => line.TrimEnd('\r')).ToArray();
	}

	/// <summary>
	/// Any parameter type other than string or int must be an enum, because Enum.GetValues throws
	/// for other types. The fixed values make the expected text predictable, e.g. BuyProduct's
	/// transaction shows id=label.
	/// </summary>
	static object Argument(Type type) =>
		type == typeof(string) ? "label" : type == typeof(int) ? 7 : Enum.GetValues(type).GetValue(0);

	[Fact]
	public void EveryMethodSendsExactlyOneHit()
	{
		EngineHost.Reset();
		MethodInfo[] methods = typeof(AnalyticsManager).GetMethods(BindingFlags.Public | BindingFlags.Static);
		// A lower bound keeps the sweep from passing vacuously if reflection finds few or no
		// methods.
		Assert.True(methods.Length >= 30);
		foreach (MethodInfo method in methods)
		{
			object[] args = method.GetParameters().Select(p => Argument(p.ParameterType)).ToArray();
			string[] hits = Hits(() => method.Invoke(null, args));
			bool transaction = method.Name == "BuyProduct";
			Assert.True(hits.Length == (transaction ? 2 : 1), method + " sent " + hits.Length + " hits");
			Assert.StartsWith("GoogleAnalytics.SendEventHit: ", hits[0]);
			if (transaction)
				Assert.Equal("GoogleAnalytics.SendTransactionHit: id=label, affiliation=, currency=, revenue=0, tax=0, shipping=0", hits[1]);
			if (args.Length == 2)
				Assert.EndsWith(", value=7", hits[0]);
		}
	}

	[Fact]
	public void LabelsAreEnumMemberNamesAndActionsAsDocumented()
	{
		EngineHost.Reset();
		Assert.Equal("GoogleAnalytics.SendEventHit: category=LandingScreen, action=ToggleTheme, label=Dark",
			Hits(() => AnalyticsManager.ThemeToggled(ThemeManager.Themes.Dark)).Single());
		Assert.Equal("GoogleAnalytics.SendEventHit: category=LandingScreen, action=InitializeGrid, label=leaderboard_5x5_grid",
			Hits(() => AnalyticsManager.GridInitialized(LeaderboardManager.GridSize.leaderboard_5x5_grid)).Single());
		Assert.Equal("GoogleAnalytics.SendEventHit: category=GamePlay, action=UnlockMixie, label=Hungry",
			Hits(() => AnalyticsManager.UnlockMixie(GameManager.MixiePieces.Hungry)).Single());
		Assert.Equal("GoogleAnalytics.SendEventHit: category=GamePlay, action=ResetGame, label=Level2",
			Hits(() => AnalyticsManager.RestartGame("Level2")).Single());
		Assert.Equal("GoogleAnalytics.SendEventHit: category=GamePlay, action=EndTutorial, label=Seconds Played, value=42",
			Hits(() => AnalyticsManager.EndTutorial(42)).Single());
		Assert.Equal("GoogleAnalytics.SendEventHit: category=LandingScreen, action=SwipeOnLandingScreen, label=Left",
			Hits(() => AnalyticsManager.SwipeOnLandingScreen(SwipeManager.Swipe.Left)).Single());
	}
}
