using UnityEngine;

/// <summary>
/// One cell of the grid. position is the cell's world position; arrayRef is {x, y} in
/// GameManager.board.
/// </summary>
public class Board
{
	public GameManager gm;
	public BoardPanel panel;
	public GamePiece piece;
	/// <summary>
	/// A piece an in-game mixie has eaten; the game manager removes it.
	/// </summary>
	public GamePiece pieceToDestroySlot;
	public bool isFalling;
	public bool isFrozen;
	public Vector3 position;
	public int[] arrayRef;

	public Board(GameManager gm, int x, int y)
	{
		this.gm = gm;
		arrayRef = new int[] {x, y};
	}

	public bool isFilled
	{
		get
		{
			return piece != null;
		}
	}
}
