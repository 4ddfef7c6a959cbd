using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using T = TutorialManager.TutorialType;

/// <summary>Tutorials (J20) through the example's game scenes, and the rules TutorialManager rests on.</summary>
public class TutorialTests
{
	/// <summary>A new player's taps through Tutorial2048: intro, swipe, merge (image), next grid's intro, destroy power-up (a tile tap), the last one (no box) and its complete text.</summary>
	static readonly string[] Tutorial2048Taps =
	{
		"tap:TutorialPopupCheckbox", "tap:TutorialPopupCheckbox", "tap:TutorialImageCheckbox", "wait:2",
		"tap:TutorialPopupCheckbox", "tap:Piece_0_0", "tap:TutorialTextOnScreenTopOverlay", "wait:2",
		"tap:TutorialTextOnScreenMiddleOverlay", "wait:3"
	};

	static TutorialManager TM { get { return Utils.tutorialManager; } }
	static T? Shown { get { return TM.CurrentTutorial == null ? (T?)null : TM.CurrentTutorial.tutorialType; } }
	static bool Saved(T type) { return SaveManager.Instance.CheckTutorialCompleted(type); }
	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	[Fact]
	public void J20_NewPlayerPlaysThe2048TutorialWithTapsOnly()
	{
		TestGame.Start();
		TestGame.Run("tap:PlayButton");
		Assert.Equal("Tutorial2048", Application.loadedLevelName);
		// The grid's intro popup holds the queue and the input.
		Assert.Equal("Welcome to Mixies 2048! Tap the check mark to begin.", Text("TutorialLabel"));
		Assert.Null(Shown);
		Assert.False(SwipeManager.IsInputEnabled);

		TestGame.Run(Tutorial2048Taps.Take(2).ToArray());
		Assert.True(Saved(T.HowToSwipe2048));
		Assert.Equal(T.HowToMergeATile2048, Shown);
		Assert.Equal("TutorialMerge2048", GameObject.Find("TutImage").GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Equal(5, GameObject.Find("TutImageOverlay").GetComponent<ToggleTween>().ForwardTweenGroup);

		TestGame.Run(Tutorial2048Taps.Skip(2).Take(3).ToArray());
		Assert.Equal(1, Utils.gameManager.BoardLayoutManager.currentGridIndex);
		Assert.Equal(T.DestroyPowerup, Shown);
		Assert.True(SaveManager.Instance.PowerUpEnabledCheck(GameManager.PowerUpType.DestroyTiles));
		Assert.True(Utils.gameManager.powerUpDestoryTile);
		// The arrow: target low on the screen, so its holder sits above it, turned to point down.
		Transform holder = GameObject.Find("TutorialArrow").transform.parent;
		Assert.Equal(Utils.gameManager.board[0, 0].position.y + 0.5f, holder.position.y, 3);
		Assert.Equal(180f, holder.eulerAngles.z, 3);

		TestGame.Run(Tutorial2048Taps.Skip(5).Take(3).ToArray());
		Assert.True(Saved(T.DestroyPowerup) && Saved(T.HowTilesGrow2048));
		Assert.Equal("Tutorial complete! Tap to start your first game.", Text("TutorialTextOnScreenMiddle"));
		Assert.True(SaveManager.Instance.MixieEarnedCheck(GameManager.MixiePieces.Reptilly));

		TestGame.Run(Tutorial2048Taps.Skip(8).ToArray());
		Assert.Equal("Grid4x4", Application.loadedLevelName);
		Assert.True(SaveManager.Instance.GetTutorialStatus2048());
		Assert.Equal(string.Empty, SaveManager.Instance.GetLevelToLoadFromCache());

		TestGame.Restart();
		TestGame.Run("tap:PlayButton");
		Assert.Equal("Grid4x4", Application.loadedLevelName);
	}

	[Fact]
	public void TheLandingTutorialButtonComesBackToTheLanding()
	{
		TestGame.Start();
		TestGame.Run("tap:TutorialButton");
		Assert.Equal("Tutorial2048", Application.loadedLevelName);
		TestGame.Run(Tutorial2048Taps);
		Assert.Equal("Landing", Application.loadedLevelName);
	}

	[Fact]
	public void LevelTutorialDefersItsSavesSizesItsBoxAndPausesOnLevelComplete()
	{
		TestGame.Start("Level_Selection");
		TestGame.Run("tap:Level1Button", "tap:PlayButton", "tap:ObjectivePopupClose");
		Assert.Equal("LevelTutorial", Application.loadedLevelName);
		Assert.Equal(T.HowToSwipe, Shown);
		UIWidget box = GameObject.Find("TutorialPopup").GetComponent<UIWidget>();
		Assert.Equal(0.1f, box.leftAnchor.relative, 3);

		// The transition tutorial comes next; the manual size is put back; the arrow holder sits below a high target.
		TestGame.Run("tap:TutorialPopupCheckbox");
		Assert.Equal(T.MoveCounter, Shown);
		Assert.Equal(0f, box.leftAnchor.relative);
		Transform holder = GameObject.Find("TutorialArrow").transform.parent;
		Assert.Equal(GameObject.Find("MoveBackground").transform.position.y - 0.5f, holder.position.y, 3);
		Assert.Equal(0f, holder.eulerAngles.z, 3);

		// Deferred tutorials (the flag carries over to the transition one) are saved only at level end.
		TestGame.Run("tap:TutorialPopupCheckbox", "wait:3");
		Assert.Equal(new[] { T.HowToSwipe, T.MoveCounter }, TM.tutorialEndOfLevelCompleteList.Select(t => t.tutorialType));
		Assert.False(Saved(T.HowToSwipe) || Saved(T.MoveCounter));
		typeof(TutorialManager).GetMethod("SaveCompletedTutorials", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TM, null);
		Assert.True(Saved(T.HowToSwipe) && Saved(T.MoveCounter));

		// A finish delay ends the pause too, though scaled time stands still.
		TM.tutList.First(t => t.tutorialType == T.LevelComplete).tutorialFinishedDelayTime = 0.5f;
		TestGame.Run("tap:TutorialPopupCheckbox", "tap:TutorialPopupCheckbox");
		Assert.Equal(T.LevelComplete, Shown);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Utils.gameManager.paused);
		TestGame.Run("tap:TutorialPopupCheckbox");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Utils.gameManager.paused);
		TestGame.Run("wait:4");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.True(SaveManager.Instance.GetTutorialLevelStatus("LevelTutorial"));
	}

	[Fact]
	public void AnArrowTutorialFinishesInASceneWithoutTheUICamera()
	{
		// The manager wakes as in a scene whose UI camera has another name.
		TestGame.Start("Grid4x4");
		GameObject.Find("Camera").name = "UICamera";
		typeof(TutorialManager).GetField("UIRootCamera", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(TM, null);
		typeof(TutorialManager).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TM, null);
		TM.CheckForAdditionalIntroPopup();
		TM.TriggerTutorial(T.LockedTile, GameObject.Find("Piece_0_0"));
		string log = TestGame.Run("wait:1", "tap:TutorialPopupCheckbox");
		Assert.DoesNotContain("Exception", log);
		Assert.Same(Camera.main.transform, TM.arrowObject.transform.parent.parent);
	}

	[Fact]
	public void TheQueueShowsOneAtATimeInOrderOnceEach()
	{
		TestGame.Start("Grid4x4");
		TM.TriggerTutorial(T.LockedTile);
		TM.TriggerTutorial(T.HungryMixieNotEating);
		TM.TriggerTutorial(T.LockedTile);
		TestGame.Run("wait:1");
		Assert.Equal(T.LockedTile, Shown);
		Assert.False(SwipeManager.IsInputEnabled);

		TestGame.Run("tap:TutorialPopupCheckbox");
		Assert.True(Saved(T.LockedTile));
		Assert.Equal(T.HungryMixieNotEating, Shown);
		TestGame.Run("tap:TutorialPopupCheckbox");
		Assert.Null(Shown);
		Assert.True(SwipeManager.IsInputEnabled);
		// alwaysPlay: done in memory, never saved, and it plays again; a completed one is not queued again.
		Assert.False(Saved(T.HungryMixieNotEating));
		TM.TriggerTutorial(T.LockedTile);
		TM.TriggerTutorial(T.HungryMixieNotEating);
		TestGame.Run("wait:1");
		Assert.Equal(T.HungryMixieNotEating, Shown);
		TestGame.Run("tap:TutorialPopupCheckbox");
		Assert.Null(Shown);
	}

	[Fact]
	public void ScriptEndedTutorialsIgnoreTheCheckboxAndOnlyReactWhenShown()
	{
		TestGame.Start("Grid4x4");
		TM.TutorialDoneFromScript(T.DestroyPowerup);
		Assert.False(TM.tutList.First(t => t.tutorialType == T.DestroyPowerup).completed);

		TM.TriggerTutorial(T.DestroyPowerup);
		TestGame.Run("wait:1", "tap:TutorialPopupCheckbox");
		Assert.Equal(T.DestroyPowerup, Shown);
		TestGame.Run("tap:Piece_0_0");
		Assert.Null(Shown);
		Assert.True(Saved(T.DestroyPowerup));
	}

	[Fact]
	public void MultiTriggerTutorialsCountToTheirGoalClamped()
	{
		TestGame.Start("Grid4x4");
		// Without a box the first trigger starts the counter.
		TM.TriggerTutorial(T.ComboObjective);
		TestGame.Run("wait:1");
		TM.TutorialDoneFromScript(T.ComboObjective);
		Assert.Equal("Combos 1/3", Text("TutorialCounter"));
		TM.TutorialDoneFromScript(T.ComboObjective);
		TM.TutorialDoneFromScript(T.ComboObjective);
		Assert.Equal("Combos 3/3", Text("TutorialCounter"));
		TestGame.Run("wait:1");
		Assert.True(Saved(T.ComboObjective));

		// With a box, acknowledging starts it; the goal brings the complete popup, whose check mark finishes it.
		TM.TriggerTutorial(T.StarTiles);
		TestGame.Run("wait:1", "tap:TutorialPopupCheckbox");
		Assert.Equal("Star tiles 0/2", Text("TutorialCounter"));
		for (int i = 0; i < 3; i++)
			TM.TutorialDoneFromScript(T.StarTiles);
		Assert.Equal("Star tiles 2/2", Text("TutorialCounter"));
		Assert.Equal("You made 2 star tiles!", Text("TutCompleteLabel"));
		Assert.False(Saved(T.StarTiles));
		TestGame.Run("tap:TutCompleteCheckmark");
		Assert.True(Saved(T.StarTiles));
		Assert.Null(Shown);
	}

	[Fact]
	public void AGridTransitionShrinksBuildsTheNextGridAndGrowsBack()
	{
		TestGame.Start("Tutorial2048");
		// Already queued: the transition tutorial is moved to the front, not shown twice.
		TM.TriggerTutorial(T.HowToMergeATile2048);
		TestGame.Run("tap:TutorialPopupCheckbox", "tap:TutorialPopupCheckbox");
		Assert.Equal(T.HowToMergeATile2048, Shown);

		GameManager gm = Utils.gameManager;
		Transform board = gm.transform;
		TestGame.Run("tap:TutorialImageCheckbox");
		Assert.True(gm.gridAnimator.gridAnimating);
		Assert.True(board.localScale.x < 0.01f);
		Assert.Equal(0, gm.BoardLayoutManager.currentGridIndex);
		TestGame.Run("wait:1.5");
		Assert.Equal(1, gm.BoardLayoutManager.currentGridIndex);
		Assert.NotNull(GameObject.Find("Piece_0_0"));
		Assert.Null(GameObject.Find("Piece_2_1"));
		TestGame.Run("wait:1");
		Assert.Equal(1f, board.localScale.x);
		Assert.False(gm.gridAnimator.gridAnimating);
		Assert.Equal(gm.board[2, 2].position, GameObject.Find("Piece_2_2").transform.position);
		// The next grid's intro popup holds its tutorials until acknowledged.
		Assert.Equal("Merged tiles grow: two 4s make an 8.", Text("TutorialLabel"));
		Assert.Null(Shown);
		TestGame.Run("tap:TutorialPopupCheckbox");
		Assert.Equal(T.DestroyPowerup, Shown);
	}
}
