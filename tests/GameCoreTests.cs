/*
 * Runs GameManager through loaded game scenes: the board a level layout produces, and a 4x4 grid
 * game that is saved on return and removed by a restart. Utils.gameManager is fetched again after
 * every scene load instead of reusing the earlier reference.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>GameManager and the board (issue 3) through the game scenes as the example builds them.</summary>
public class GameCoreTests
{
	static string[] Pieces(GameManager gm)
	{
		// Cells are listed as "x,y=value" and sorted, so whole layouts compare in one assertion
		// whatever order the 2D array is enumerated in.
		return gm.board.Cast<Board>().Where(b => b.piece != null)
			.Select(b => b.arrayRef[0] + "," + b.arrayRef[1] + "=" + b.piece.value).OrderBy(s => s).ToArray();
	}

	[Fact]
	public void AGridIsBuiltFromItsLayoutWithEachPortalAPairedToItsPortalB()
	{
		TestGame.Start("Level2");
		GameManager gm = Utils.gameManager;
		Assert.Equal(4, gm.boardWidth);
		Assert.Equal(4, gm.boardHeight);
		Assert.Equal(new[] { "0,3=2", "1,1=2", "2,2=4" }, Pieces(gm));

		PieceTracker tracker = Host.Find("Piece_2_2").GetComponent<PieceTracker>();
		Assert.Same(gm.board[2, 2].piece, tracker.piece);
		Assert.Same(gm.board[2, 2], tracker.piece.master);
		Assert.Equal(new[] { 2, 2 }, tracker.boardPosition);
		Assert.Equal(gm.board[2, 2].position, tracker.transform.position);
		Assert.True(tracker.piece.isGamePiece);

		// The entry pairs only with the exit of equal durability (1 at 3,0; not 2 at 3,3).
		PortalA entry = Assert.IsType<PortalA>(gm.board[0, 3].panel.pnd);
		Assert.IsType<PortalB>(gm.board[3, 3].panel.pnd);
		Assert.Null(gm.board[1, 1].panel.pnd);
		Assert.Equal(1, gm.board[3, 0].panel.durability);
		Assert.Equal(new[] { gm.board[3, 0] }, entry.boardB);
	}

	[Fact]
	public void A2048GameSavedOnReturnIsResumedUntilARestartRemovesIt()
	{
		TestGame.Start("Grid4x4");
		GameManager gm = Utils.gameManager;
		// The changed piece value, score and moves are what the reload must bring back; the
		// untouched piece at 2,1 shows that the rest of the board is kept too.
		gm.board[0, 0].piece.value = 8;
		gm.score = 120;
		gm.movesUsed = 7;
		TestGame.Run("tap:ReturnButton", "load:Grid4x4");
		gm = Utils.gameManager;
		Assert.Equal(new[] { "0,0=8", "2,1=2" }, Pieces(gm));
		Assert.Equal(120, gm.score);
		Assert.Equal(7, gm.movesUsed);

		// A level's restart leaves the 2048 game alone; the grid's own restart removes it.
		TestGame.Run("load:Level1");
		Utils.gameManager.RestartLevelRemoveSavedState();
		Assert.True(SaveManager.Instance.IsSavedStateExists(LeaderboardManager.GridSize.leaderboard_4x4_grid));
		// The reload restores the starting layout, so 0,0 goes back from 8 to 2 and score and
		// moves reset to 0.
		TestGame.Run("load:Grid4x4", "tap:ReloadButton");
		gm = Utils.gameManager;
		Assert.Equal(new[] { "0,0=2", "2,1=2" }, Pieces(gm));
		Assert.Equal(0, gm.score);
		Assert.Equal(0, gm.movesUsed);
	}
}
