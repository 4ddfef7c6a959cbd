/*
 * Teleports pieces between linked portal cells. At game start, each PortalA cell is paired with
 * every PortalB cell whose panel durability matches. The pairs are kept as two parallel lists.
 * When movement is queried on a paired cell, a settled piece is moved straight to the partner cell
 * if that cell is on the grid and empty. Awake clears the lists and must run before onGameStart
 * fills them.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("NA2048/Panels/PortalA")]
public class PortalA: PanelDefinition
{
	private GameManager gm;

	/// <summary>
	/// Entry k here and entry k of boardB form one pair, so an A cell appears once per matching
	/// partner.
	/// </summary>
	public List<Board> boardA = new List<Board>();
	public List<Board> boardB = new List<Board>();
	
	public PortalA() 
	{
	}

	private void Awake()
	{
		this.gm = GameObject.Find ("GameManagerPanel").GetComponent<GameManager> ();

		this.boardA.Clear ();
		this.boardB.Clear ();
	}

	public override void onGameStart(Board board)
	{
		for (int i = 0; i < board.gm.boardWidth; i++) 
		{
			for (int j = 0; j < board.gm.boardHeight; j++) 
			{
				// Durability is the link key: an A panel and a B panel that both have durability 2
				// become partners.
				if (board.gm.board [i, j].panel.pnd is PortalB && board.gm.board[i, j].panel.durability == board.panel.durability) 
				{
					boardA.Add(board);
					boardB.Add(board.gm.board[i, j]);
				}
			}
		}
	}
	
	public override void onPanelCreate(BoardPanel bp)
	{
		LeanTween.rotateAround(bp.backPanel, Vector3.back, 359f, 3f, new object[]{"loopType", LeanTweenType.pingPong});
	}
	
	public override void onPanelDestroy(BoardPanel bp)
	{
	}

	public override void onPlayerMove(BoardPanel bp)
	{
	}
	
	public override void onBoardStabilize(BoardPanel bp)
	{
	}
	
	public override bool gotHit(BoardPanel bp)
	{
		return false;
	}

	public override bool splashDamage(BoardPanel bp)
	{
		return false;
	}

	public override bool allowsMovement(BoardPanel bp)
	{
		// IndexOf finds only the first pair, so if several B cells match, only the earliest one
		// scanned receives pieces.
		int boardAIndex = boardA.IndexOf (bp.master);
		if (boardAIndex >= 0) 
		{
			int[] exitArrayRef = getExitPath(boardB[boardAIndex]);

			// A piece moves only if B lies inside the grid, A holds a piece that is not falling,
			// and B is empty.
			if (exitArrayRef[0] >= 0 && exitArrayRef[0] < gm.boardWidth && exitArrayRef[1] >= 0 && exitArrayRef[1] < gm.boardHeight && boardA [boardAIndex].isFilled && !boardB [boardAIndex].isFilled && !boardA [boardAIndex].isFalling) 
			{
				boardB [boardAIndex].piece = boardA [boardAIndex].piece;
				boardB [boardAIndex].piece.master = boardB [boardAIndex];
				boardA[boardAIndex].piece = null;
				boardB [boardAIndex].piece.thisPiece.transform.position = boardB [boardAIndex].position;
				// Stops any running tween on the piece, so an unfinished fall cannot pull it away
				// from B's position.
				LeanTween.cancel (boardB [boardAIndex].piece.thisPiece);
				boardB [boardAIndex].isFalling = false;
			}
		}
		// Always returns false, even after a teleport, so ordinary movement never passes through
		// this panel.
		return false;
	}

	public override bool isMatchable (BoardPanel bp)
	{
		return false;
	}
	
	public override bool isSwitchable (BoardPanel bp)
	{
		return false;
	}

	public override bool isDestructible(BoardPanel bp)
	{
		return true;
	}

	public override bool isStealable(BoardPanel bp)
	{
		return false;
	}

	public override bool isFillable(BoardPanel bp)
	{
		return false;
	}

	public override bool isSolid(BoardPanel bp)
	{
		return true;
	}

	public override bool isHome(BoardPanel bp)
	{
		return false;
	}

	public override void playAudioVisuals(BoardPanel bp)
	{
	}

	private int[] getExitPath(Board board) 
	{
		int[] path = {board.arrayRef [0], board.arrayRef [1]};
		return path;
	}
}
