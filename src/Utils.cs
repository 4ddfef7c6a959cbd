using UnityEngine;

/// <summary>
/// Shared references to the scene's managers. Each manager sets its own field in its Awake.
/// </summary>
public static class Utils {

	public static GameManager gameManager;
	public static TutorialManager tutorialManager;
	public static SwipeManager swipeManager;
	/// <summary>
	/// The piece a destroy power-up picked; the game manager removes it.
	/// </summary>
	public static GamePiece pieceToSpecialDestroy;

	/// <summary>
	/// Fits an object parented under the board to one board cell.
	/// </summary>
	public static void autoScale(GameObject objectToScale)
	{
		float cellSize = gameManager.CellSize;
		objectToScale.transform.localScale = new Vector3(cellSize, cellSize, 1f);
	}
}
