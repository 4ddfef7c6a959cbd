/*
 * Plays the game scenes and checks what the player sees: HUD score, stars and bars, the objective
 * panel, the return, reload and try-again flows, the destroy-tile power-up and portal moves.
 * TestGame.Start loads a scene, TestGame.Run feeds taps, waits and loads, and Host.Frames advances
 * time directly. Gm reads the current GameManager on each use, since a try-again replaces it, and
 * Hearts reloads saved heart info before counting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game scenes' HUD (J21), objectives (J22), end of game (J23), tile tap (J24) and portals (J25), through the example's scenes.</summary>
public class GameSceneTests
{
	/// <summary>
	/// Colour of a lit star; Lit compares with exact equality, so any other tint counts as unlit.
	/// </summary>
	static readonly Color StarOn = new Color(1f, 0.85f, 0f, 1f);

	static GameManager Gm { get { return Utils.gameManager; } }
	static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// Reloads the saved heart info before reading, so the count is the one the scene flows left in
	/// the save.
	/// </summary>
	static int Hearts { get { HeartManager.Instance.LoadHeartInfo(); return HeartManager.Instance.NumberOfHearts; } }
	static bool[] Lit(params string[] stars) { return stars.Select(s => Get<UI2DSprite>(s).color == StarOn).ToArray(); }

	[Fact]
	public void J21_HudShowsScoreStarsBarsComboAndMoves()
	{
		TestGame.Start("Level1");
		Gm.score = 1500;
		TestGame.Run("wait:6");
		Assert.Equal("1500", Get<UILabel>("ScoreLabel").text);
		// 1500 is past the first threshold of 1000 and short of 2000, so only the first star of
		// each row is lit.
		Assert.Equal(new[] { true, false, false }, Lit("Star1", "Star2", "Star3"));
		Assert.Equal(new[] { true, false, false }, Lit("ProgStar1", "ProgStar2", "ProgStar3"));
		Assert.Equal(1f / 3f, GameObject.Find("ProgBarOneFG").transform.localScale.x, 4);
		Assert.Equal(1f, Get<UIProgressBar>("ProgBarOne").value);

		ComboProgressBar combo = Get<ComboProgressBar>("ComboBar");
		combo.newValue = 0.8f;
		TestGame.Run("wait:1");
		float eased = combo.comboProgressBarScript.value;
		// After one second the bar sits between its start and the target, so the value eases
		// toward 0.8 rather than jumping; ResetValue then clears it at once.
		Assert.True(eased > 0.2f && eased < 0.8f);
		combo.ResetValue();
		Assert.Equal(0f, combo.comboProgressBarScript.value);

		UI2DSprite moves = Get<UI2DSprite>("MoveBackground");
		Color original = moves.color;
		// With 11 moves left the background keeps its colour; using one more, leaving 10, changes
		// it. Bonus mode then freezes the colour, and game over restores the original and hides
		// the star panel.
		Gm.movesUsed = Gm.objectiveManagerScript.maxMoves - 11;
		TestGame.Run("wait:1");
		Assert.Equal(original, moves.color);
		Gm.movesUsed++;
		TestGame.Run("wait:1");
		Assert.NotEqual(original, moves.color);
		Gm.bonusModePlaying = true;
		Color held = moves.color;
		TestGame.Run("wait:1");
		Assert.Equal(held, moves.color);
		Gm.IsGameOver = true;
		TestGame.Run("wait:0.1");
		Assert.Equal(original, moves.color);
		Assert.False(GameObject.Find("HUD").transform.Find("StarPanel").gameObject.activeSelf);
	}

	[Fact]
	public void StarsFollowTheThresholdsAndTheBarsHandOver()
	{
		TestGame.Start("Level1");
		UIProgressBar two = Get<UIProgressBar>("ProgBarTwo"), three = Get<UIProgressBar>("ProgBarThree");
		Gm.score = 999;
		TestGame.Run("wait:6");
		Assert.Equal(new[] { false, false, false }, Lit("Star1", "Star2", "Star3"));
		Assert.Equal(0f, two.value);

		// The one-star bar fills first; the two-star bar then starts where it ends (1000/2000).
		Gm.score = 2999;
		// Steps until the two-star bar starts to move, capped at 100 steps of 0.1 s, so a bar that
		// never fills fails the assertion instead of hanging.
		for (int i = 0; two.value == 0f && i < 100; i++)
			Host.Frames(0.1f);
		Assert.InRange(two.value, 0.5f, 0.56f);
		Assert.Equal(new[] { true, true, false }, Lit("Star1", "Star2", "Star3"));
		for (int i = 0; three.value == 0f && i < 100; i++)
			Host.Frames(0.1f);
		// The three-star bar starts at 2000/3000, about 0.667; at 2999 the third star stays unlit,
		// as the next Lit check shows.
		Assert.InRange(three.value, 2f / 3f, 0.71f);
		Assert.Equal(new[] { true, true, false }, Lit("ProgStar1", "ProgStar2", "ProgStar3"));

		Gm.score = 3000;
		TestGame.Run("wait:6");
		Assert.Equal(new[] { true, true, true, true }, Lit("Star1", "Star2", "Star3", "ProgStar3"));
		// A won game keeps the stars on screen at game over.
		Gm.HasPlayerWon = Gm.IsGameOver = true;
		TestGame.Run("wait:0.1");
		// GameObject.Find returns only active objects, so finding StarPanel shows that it stayed
		// visible.
		Assert.NotNull(GameObject.Find("StarPanel"));
	}

	[Fact]
	public void J22_ObjectivesMarkCompletionAndBringInTheNextSub()
	{
		TestGame.Start("Level1");
		Objective master = Gm.objectiveManagerScript.inGameObjectiveList.GetMasterObjInList(0);
		Transform panel = GameObject.Find("ObjectivePanel").transform;
		Assert.Equal(1, panel.childCount);
		ObjectiveReferenceHolder first = panel.GetChild(0).GetComponent<ObjectiveReferenceHolder>();
		Assert.Equal("ObjectiveTile", first.ObjectiveSprite.GetComponent<UI2DSprite>().sprite2D.name);

		master.numberAchieved = 2;
		TestGame.Run("wait:1");
		Assert.Equal("2/3", first.ObjectiveCounter.GetComponent<UILabel>().text);
		// 2 of 3 is about 0.667, inside the accepted range.
		Assert.InRange(panel.GetChild(0).GetComponent<UIProgressBar>().value, 0.6f, 0.75f);

		master.numberAchieved = 3;
		master.objectiveIsComplete = true;
		TestGame.Run("wait:1");
		Assert.Equal(1f, first.ObjectiveCheckMark_Check.GetComponent<UI2DSprite>().alpha);
		Assert.Equal("ObjectiveCheck", first.ObjectiveCheckMark_Check.GetComponent<UI2DSprite>().sprite2D.name);
		// Completion swaps the counter for the check mark: the check is fully opaque and the
		// counter is hidden.
		Assert.Equal(0f, first.ObjectiveCounter.GetComponent<UILabel>().alpha);
		// The sub comes in at 0.55; the done master moves to 0.45 on the completed row.
		Assert.Equal(2, panel.childCount);
		Assert.Equal("0/2", panel.GetChild(1).GetComponent<ObjectiveReferenceHolder>().ObjectiveCounter.GetComponent<UILabel>().text);
		Assert.Equal(new Vector2(0.45f, 0.34f), panel.GetChild(0).GetComponent<TweenPositionRelative>().to);
		Assert.Equal(0.55f, panel.GetChild(1).GetComponent<TweenPositionRelative>().to.x, 4);

		// The last one drops to the completed row.
		Objective sub = Gm.objectiveManagerScript.inGameObjectiveList.GetSpecificSubObjectiveOfMaster(0, 1);
		sub.numberAchieved = 2;
		sub.objectiveIsComplete = true;
		TestGame.Run("wait:1");
		Assert.Equal(new Vector2(0.55f, 0.34f), panel.GetChild(1).GetComponent<TweenPositionRelative>().to);
	}

	[Fact]
	public void TwoMastersSitSideBySideAndASubPushesItsMasterAside()
	{
		TestGame.Start("Level4");
		Transform panel = GameObject.Find("ObjectivePanel").transform;
		TweenPositionRelative Slot(int i) { return panel.GetChild(i).GetComponent<TweenPositionRelative>(); }
		Assert.Equal(2, panel.childCount);
		Assert.Equal(0.45f, Slot(0).to.x, 4);
		Assert.Equal(0.55f, Slot(1).to.x, 4);

		// Branch 1's master done: its sub takes the slot, the master goes right on the completed row.
		Objective master1 = Gm.objectiveManagerScript.inGameObjectiveList.GetMasterObjInList(1);
		master1.objectiveIsComplete = true;
		TestGame.Run("wait:1");
		Assert.Equal(3, panel.childCount);
		Assert.Equal(0.4f, Slot(0).to.x, 4);
		Assert.Equal(new Vector2(0.6f, 0.34f), Slot(1).to);
		// The new sub is the third child, at 0.5, between master 0 moved to 0.4 and the done
		// master 1 at 0.6 on the completed row.
		Assert.Equal(0.5f, Slot(2).to.x, 4);

		// Branch 0's master has no sub (the next entry is a master): it only drops to the completed row.
		Gm.objectiveManagerScript.inGameObjectiveList.GetMasterObjInList(0).objectiveIsComplete = true;
		TestGame.Run("wait:1");
		Assert.Equal(3, panel.childCount);
		// The child count stays at 3, so no sub was added for branch 0.
		Assert.Equal(new Vector2(0.4f, 0.34f), Slot(0).to);
	}

	[Fact]
	public void J23_ReturnSavesTheGameAndTryAgainRestartsIt()
	{
		TestGame.Start("Grid4x4");
		SaveManager.Instance.SetTutorialStatusDone2048();
		Gm.score = 300;
		// The piece's object is destroyed and its cell cleared, so the saved game has to carry the
		// empty cell through return and resume.
		Object.Destroy(Gm.board[0, 0].piece.thisPiece);
		Gm.board[0, 0].piece = null;
		TestGame.Run("tap:ReturnButton");
		Assert.Equal("Landing", Application.loadedLevelName);
		TestGame.Run("tap:ResumeButton");
		Assert.Equal("Grid4x4", Application.loadedLevelName);
		Assert.Equal(300, Gm.score);
		Assert.Null(Gm.board[0, 0].piece);
		Assert.NotNull(Gm.board[2, 1].piece);

		// The board clear needs an earned mixie; the level restarts fresh, and 2048 mode costs no heart.
		MasterMixieManager.thisMixieManager.mixieList[0].mixieEarned = true;
		GameManager before = Gm;
		// Four seconds lets the board clear finish and reload the scene, which the new GameManager
		// instance confirms.
		TestGame.Run("tap:TryAgainButton", "wait:4");
		Assert.NotSame(before, Gm);
		Assert.Equal(0, Gm.score);
		Assert.NotNull(Gm.board[0, 0].piece);
		Assert.False(SaveManager.Instance.IsSavedStateExists(LeaderboardManager.GridSize.leaderboard_4x4_grid));
		Assert.Equal(5, Hearts);
	}

	[Fact]
	public void TryAgainDropsAnEarnedMixieThatEatsEachPiece()
	{
		TestGame.Start("Grid4x4");
		MasterMixieManager.thisMixieManager.mixieList[0].mixieEarned = true;
		GameManager before = Gm;
		GameObject.Find("TryAgainButton").SendMessage("OnClick");
		Host.Frames(0.8f);
		// The first drop has eaten its piece (half way down) with the earned mixie's Animator.
		Transform holder = Gm.transform.Cast<Transform>().First(t => t.name == "FallingMixieHolder(Clone)");
		Assert.Equal("Reptilly(Clone)", holder.GetChild(0).name);
		Assert.Equal(new[] { "ateTile" }, holder.GetChild(0).GetComponent<Animator>().triggers);
		// The grid started with two pieces; fewer than two shows that the first one is already
		// eaten.
		Assert.True(Gm.board.Cast<Board>().Count(cell => cell.piece != null) < 2);
		Host.Frames(5f);
		// Unity's overloaded == reports a destroyed object as null, which a plain reference check
		// would not, so the holder is checked this way.
		Assert.True(holder == null);
		Assert.NotSame(before, Gm);
		Assert.Equal("Grid4x4", Application.loadedLevelName);
	}

	[Fact]
	public void LevelModeCostsAHeartOnlyWhenNotWonAndGameOverSignalsTheAnimator()
	{
		TestGame.Start("Level1");
		MasterMixieManager.thisMixieManager.mixieList[0].mixieEarned = true;
		TestGame.Run("tap:ReturnButton");
		Assert.Equal("Level_Selection", Application.loadedLevelName);
		// Giving up an unwon level by returning costs a heart: 5 becomes 4.
		Assert.Equal(4, Hearts);

		TestGame.Run("load:Level1");
		Gm.HasPlayerWon = true;
		TestGame.Run("tap:ReloadButton");
		// A reload with the game won keeps 4. The try-again after it runs on the reloaded game,
		// whose won flag the test leaves unset, and costs one.
		Assert.Equal(4, Hearts);
		TestGame.Run("tap:TryAgainButton", "wait:6");
		Assert.Equal(3, Hearts);
		Assert.Equal("Level1", Application.loadedLevelName);

		// From game over the last drop sets the game manager's trigger instead of restarting.
		GameManager gm = Gm;
		gm.GetComponent<EndGameAnimation>().GameBoardClearAnim(true);
		TestGame.Run("wait:8");
		Assert.Same(gm, Gm);
		Assert.Equal(new[] { "gameOver" }, gm.GetComponent<Animator>().triggers);
	}

	[Fact]
	public void J24_TileTapSpendsAnArmedDestroyPowerUp()
	{
		TestGame.Start("Grid4x4");
		Assert.Contains("Piece clicked at 0,0", TestGame.Run("tap:Piece_0_0"));
		Assert.NotNull(Gm.board[0, 0].piece);

		Gm.powerUpDestoryTile = true;
		Gm.destroyTileChargeCounter = 2;
		Gm.board[0, 0].isFrozen = true;
		Gm.board[2, 1].piece.IsMixie = true;
		// Neither a frozen cell nor a mixie piece spends a charge or disarms the power-up.
		TestGame.Run("tap:Piece_0_0", "tap:Piece_2_1");
		Assert.Equal(2, Gm.destroyTileChargeCounter);
		Assert.True(Gm.powerUpDestoryTile);

		Gm.board[0, 0].isFrozen = false;
		Assert.Contains("Piece clicked at 0,0", TestGame.Run("tap:Piece_0_0"));
		// A valid tap spends one of the two charges, disarms the power-up, removes the piece from
		// board and scene, and spawns the removal animation under GameManagerPanel.
		Assert.Equal(1, Gm.destroyTileChargeCounter);
		Assert.False(Gm.powerUpDestoryTile);
		Assert.Null(Gm.board[0, 0].piece);
		Assert.Null(GameObject.Find("Piece_0_0"));
		Assert.NotNull(GameObject.Find("GameManagerPanel/specialRemoveTileAnimGO(Clone)"));
	}

	[Fact]
	public void J25_APortalPairsWithItsExitAndMovesARestingPieceThere()
	{
		TestGame.Start("Level2");
		Board[,] b = Gm.board;
		PortalA portal = Get<PortalA>("Panel_0_3");
		Assert.Equal(new[] { b[0, 3] }, portal.boardA);
		Assert.Equal(new[] { b[3, 0] }, portal.boardB);

		GamePiece piece = b[0, 3].piece, blocker = new GamePiece();
		b[0, 3].isFalling = true;
		// allowsMovement returns false in every case here, even when it moves the piece, so the
		// board state afterwards tells the outcomes apart. A falling entry cell or an occupied
		// exit leaves the piece where it is.
		Assert.False(portal.allowsMovement(b[0, 3].panel));
		b[0, 3].isFalling = false;
		b[3, 0].piece = blocker;
		Assert.False(portal.allowsMovement(b[0, 3].panel));
		Assert.Same(piece, b[0, 3].piece);

		b[3, 0].piece = null;
		Assert.False(portal.allowsMovement(b[0, 3].panel));
		Assert.Null(b[0, 3].piece);
		// With the exit free the piece moves over: the cell references, master and transform
		// position all point at 3,0.
		Assert.Same(piece, b[3, 0].piece);
		Assert.Same(b[3, 0], piece.master);
		Assert.Equal(b[3, 0].position, piece.thisPiece.transform.position);
	}
}
