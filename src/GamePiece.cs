using UnityEngine;

/// <summary>
/// A tile on the board: its cell (master), its object (thisPiece) and the number it shows. Mixies
/// are pieces too, but not game pieces.
/// </summary>
public class GamePiece
{
	public Board master;
	public GameObject thisPiece;
	public int value;
	public bool IsMixie;

	public bool isGamePiece
	{
		get
		{
			return !IsMixie;
		}
	}

	public Vector3 position
	{
		get
		{
			return thisPiece.transform.position;
		}
	}
}
