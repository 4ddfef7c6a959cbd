using UnityEngine;

/// <summary>
/// Passes a tile tap on with the tile's board position.
/// </summary>
public static class Relay {

	public static void onPieceClick(int x, int y)
	{
		Debug.Log(string.Format("Piece clicked at {0},{1}", x, y));
	}
}
