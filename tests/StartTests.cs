/*
 * Loads the landing, level selection and every registered game scene with the 5x5 grid bought,
 * runs each for five seconds and expects it loaded with no Error printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void EveryRegisteredSceneLoadsAndRunsWithoutAnError()
	{
		TestGame.Start();
		AndroidInAppPurchaseManager.instance.MarkPurchasedForTest("grid_5x5");
		foreach (string scene in new[] { "Landing", "Level_Selection" }.Concat(Scenes.GameSceneNames))
		{
			string output = TestGame.Run("load:" + scene, "wait:5");
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.DoesNotContain("Error", output);
		}
	}
}
