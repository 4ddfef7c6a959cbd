using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Level map (J19), hearts (J16) and geodes (J17), run through the example's Level_Selection scene.</summary>
public class LevelTests
{
	static readonly Color Filled = new Color(1f, 0.85f, 0f, 1f);

	static bool Open(int level) { return GameObject.Find("Level" + level + "Button").GetComponent<Button>().interactable; }
	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
	static int Stars(int level)
	{
		int stars = 0;
		for (int s = 1; s <= 3; s++)
			if (GameObject.Find("Level" + level + "Star" + s).GetComponent<Image>().color == Filled)
				stars++;
		return stars;
	}

	[Fact]
	public void J19_LevelMap()
	{
		TestGame.Start("Level_Selection");
		Assert.Equal(new[] { true, false, false, false }, new[] { Open(1), Open(2), Open(3), Open(4) });
		Assert.Equal(1, GameObject.Find("Avatar").GetComponent<SplineAnimator>().customValueOfNextNode);

		// A locked level cannot be chosen; level 1 goes to the play button and the level page.
		TestGame.Run("tap:Level2Button", "tap:Level1Button");
		Assert.Equal("Level 1", Text("LevelTitle"));
		Assert.Equal("0", Text("HighScore"));

		// Scroll, then Play: level 1 has a tutorial, which comes first with the level cached.
		TestGame.Run("set:ScrollView.CameraScrollTest.enabled=true", "wait:4", "set:ScrollView.CameraScrollTest.enabled=false");
		float scrolled = GameObject.Find("ScrollPanel").transform.position.y;
		Assert.True(scrolled > 0f);
		TestGame.Run("tap:PlayButton");
		Assert.Equal("LevelTutorial", Application.loadedLevelName);
		Assert.Equal("Level1", SaveManager.Instance.GetLevelToLoadFromCache());

		// Finishing the tutorial loads the level and records the tutorial done, so Play goes straight there.
		TestGame.Run("tap:ObjectivePopupClose", "tap:TutorialPopupCheckbox", "swipe:right", "wait:3", "tap:TutorialPopupCheckbox",
			"wait:3", "tap:TutorialPopupCheckbox", "wait:3", "tap:TutorialPopupCheckbox", "wait:3", "tap:TutorialPopupCheckbox", "wait:5");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.True(SaveManager.Instance.GetTutorialLevelStatus("LevelTutorial"));

		TestGame.Run("load:Level_Selection");
		Assert.Equal(scrolled, GameObject.Find("ScrollPanel").transform.position.y);
		TestGame.Run("tap:Level1Button", "tap:PlayButton");
		Assert.Equal("Level1", Application.loadedLevelName);

		TestGame.Run("load:Level_Selection", "tap:UnlockAllButton");
		Assert.True(Open(2) && Open(3) && Open(4));
		TestGame.Run("load:Level_Selection");
		for (int level = 1; level <= 4; level++)
			Assert.Equal(3, Stars(level));
		Assert.Equal(5, GameObject.Find("Avatar").GetComponent<SplineAnimator>().customValueOfNextNode);
	}

	[Fact]
	public void UnlockingFollowsTheLevelBeforeAcrossWorlds()
	{
		TestGame.Start("Level_Selection");
		ManipulateSavedState.UnlockUpToLevel(1);
		TestGame.Run("load:Level_Selection");
		Assert.Equal(new[] { true, true, false, false }, new[] { Open(1), Open(2), Open(3), Open(4) });

		// World 2's first level waits on world 1's last one only.
		SaveManager.Instance.SaveHighScore(0, "Level1");
		SaveManager.Instance.SaveHighScore(1000, "Level2");
		TestGame.Run("load:Level_Selection");
		Assert.Equal(new[] { true, false, true, false }, new[] { Open(1), Open(2), Open(3), Open(4) });

		// An empty world in between: the next world's first level still waits on the last level before it.
		LevelManager map = (LevelManager)Resources.Load("LevelConfig/LevelManagerBase", typeof(LevelManager));
		map.worldList.Insert(1, new WorldInfo());
		map.InitMap();
		Assert.True(map.worldList[2].levelSelectionButtons[0].enabled);
		SaveManager.Instance.SaveHighScore(0, "Level2");
		map.InitMap();
		Assert.False(map.worldList[2].levelSelectionButtons[0].enabled);
	}

	[Theory]
	[InlineData(999, 0)]
	[InlineData(1000, 1)]
	[InlineData(2999, 2)]
	[InlineData(3000, 3)]
	public void StarsFollowTheThresholds(int highScore, int stars)
	{
		TestGame.Start("Level_Selection");
		SaveManager.Instance.SaveHighScore(highScore, "Level1");
		TestGame.Run("load:Level_Selection", "tap:Level1Button");
		Assert.Equal(stars, Stars(1));
		Assert.Equal(highScore.ToString(), Text("HighScore"));
		Assert.Equal(stars, Array.FindAll(new[] { "PageStar1", "PageStar2", "PageStar3" }, s => GameObject.Find(s).GetComponent<UI2DSprite>().color == Filled).Length);
	}

	[Fact]
	public void J16_Hearts()
	{
		TestGame.Start("Level_Selection");
		Assert.Equal("5", Text("HeartCount"));
		Assert.Equal("Full", Text("HeartTimer"));

		// Giving up a level costs one heart; the countdown starts on the map.
		TestGame.Run("load:Level1", "tap:ReturnButton");
		Assert.Equal("Level_Selection", Application.loadedLevelName);
		Assert.Equal("4", Text("HeartCount"));
		Assert.Equal("1:59", Text("HeartTimer"));

		// Leaving saves the count and the countdown; the next scene goes on from there.
		TestGame.Run("wait:10", "load:Level2");
		Assert.Equal("4", Text("HeartCount"));
		Assert.Equal("1:48", Text("HeartTimer"));
		TestGame.Run("wait:110");
		Assert.Equal("5", Text("HeartCount"));
		Assert.Equal("Full", Text("HeartTimer"));
	}

	[Fact]
	public void HeartsRefillForTimeAway()
	{
		TestGame.Start("Level_Selection");
		ES2Settings settings = new ES2Settings(ES2Settings.SaveLocation.File);
		HeartManager.Instance.PlayerLosesHeart();
		HeartManager.Instance.PlayerLosesHeart();
		HeartManager.Instance.PlayerLosesHeart();
		HeartManager.Instance.SaveHeartInfo(30);
		// 200 s away with 30 s left: one heart at 30 s, one at 150 s, 70 s to the next.
		ES2.Save(DateTime.Now.AddSeconds(-200).ToString(System.Globalization.CultureInfo.InvariantCulture), "HEART_INFO_HEART_TIME", settings);
		int secondsLeft = HeartManager.Instance.LoadHeartInfo();
		Assert.Equal(4, HeartManager.Instance.NumberOfHearts);
		Assert.InRange(secondsLeft, 69, 70);

		ES2.Save(DateTime.Now.AddHours(-5).ToString(System.Globalization.CultureInfo.InvariantCulture), "HEART_INFO_HEART_TIME", settings);
		TestGame.Restart("Level_Selection");
		Assert.Equal("5", Text("HeartCount"));
		Assert.Equal("Full", Text("HeartTimer"));
	}

	[Fact]
	public void J17_Currency()
	{
		TestGame.Start();
		CurrencyManager geodes = new CurrencyManager();
		Assert.Equal(0, geodes.Geodes);
		Assert.True(geodes.GiveGeodes(10));
		Assert.True(geodes.SpendGeodes(4));
		TestGame.Restart();
		Assert.Equal(6, new CurrencyManager().Geodes);
	}

	[Fact]
	public void SpendingMoreThanHeldChangesNothing()
	{
		TestGame.Start();
		CurrencyManager geodes = new CurrencyManager();
		geodes.GiveGeodes(5);
		Assert.False(geodes.SpendGeodes(8));
		Assert.Equal(5, geodes.Geodes);
		TestGame.Restart();
		Assert.Equal(5, new CurrencyManager().Geodes);
	}
}
