using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the game scene from the object "GameManagerPanel", which is also the board: the grid's
/// panels and pieces are its children. It builds each grid from the scene's board layouts, keeps
/// the game's state, and in 2048 mode saves and resumes the game. Tile movement, merging and
/// scoring are not part of it; score, movesUsed and objective progress are set where the game
/// would.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// The names are used as save keys.
	/// </summary>
	public enum MixiePieces
	{
		Reptilly,
		Hungry
	}

	/// <summary>
	/// The names are used as save keys.
	/// </summary>
	public enum PowerUpType
	{
		BiggerTiles,
		DestroyTiles,
		Wildcard
	}

	public static string boardLayoutsPath = "LevelConfig/BoardLayouts/";
	private string savedGamePrefixKey = "SAVED_GAME__";
	private ES2Settings settings = new ES2Settings (ES2Settings.SaveLocation.File);

	public bool Mode2048;
	/// <summary>
	/// The side of the grid in the board's own units; a cell is boardSize / boardWidth.
	/// </summary>
	public float boardSize = 4f;
	public float gridTweenOutTime = 0.5f;
	public float gridTweenInTime = 0.5f;
	/// <summary>
	/// How long a destroy power-up's tile shrinks before it is removed.
	/// </summary>
	public float specialDestroyTime = 0.3f;

	[HideInInspector]
	public ObjectiveManager objectiveManagerScript;
	[HideInInspector]
	public BoardLayoutManager BoardLayoutManager;
	public GridTransitionAnim gridAnimator;
	/// <summary>
	/// Indexed [x, y]. Grids are square, so [y, x] loops over the same cells.
	/// </summary>
	public Board[,] board = new Board[0, 0];
	public int boardWidth;
	public int boardHeight;

	public int score;
	public int movesUsed;
	/// <summary>
	/// Seconds of play, counted while not paused.
	/// </summary>
	public float timeUsed;
	public bool paused;
	public bool bonusModePlaying;
	public bool IsGameOver;
	public bool HasPlayerWon;
	public bool powerUpDestoryTile;
	public int destroyTileChargeCounter;

	public float CellSize
	{
		get
		{
			return boardSize / boardWidth;
		}
	}

	/// <summary>
	/// TutorialManager's Awake reads Utils.gameManager and the layouts, so the scene creates this
	/// object first. The layouts asset is shared for the run, so a reload starts again at grid 0.
	/// </summary>
	void Awake () {
		Utils.gameManager = this;
		gridAnimator = new GridTransitionAnim(gridTweenOutTime, gridTweenInTime);
		BoardLayoutManager = (BoardLayoutManager)Resources.Load(boardLayoutsPath + Application.loadedLevelName, typeof(BoardLayoutManager));
		BoardLayoutManager.currentGridIndex = 0;
		objectiveManagerScript = GetComponent<ObjectiveManager>();
	}

	/// <summary>
	/// Input is cut before a restart or reload (SwipeManager's gates are static), so a new game
	/// gives it back before its tutorials may cut it again.
	/// </summary>
	void Start () {
		Utils.swipeManager.EnableAllInput();
		NewGridSetup();
		CheckBoardForTutorials();
	}

	void Update () {
		if (!paused) {
			timeUsed += Time.deltaTime;
		}

		// Pieces marked for removal: a destroy power-up's pick and the pieces mixies ate.
		if (Utils.pieceToSpecialDestroy != null) {
			StartCoroutine(RemovePiece(Utils.pieceToSpecialDestroy, specialDestroyTime));
			Utils.pieceToSpecialDestroy = null;
		}
		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				if (board [x, y].pieceToDestroySlot != null) {
					StartCoroutine(RemovePiece(board [x, y].pieceToDestroySlot, 0f));
					board [x, y].pieceToDestroySlot = null;
				}
			}
		}
	}

	/// <summary>
	/// Builds the grid of BoardLayoutManager.currentGridIndex: every cell with its panel, then the
	/// pieces, then onGameStart for every panel. In 2048 mode a saved game of this grid size is put
	/// back instead of the layout's pieces.
	/// </summary>
	public void NewGridSetup()
	{
		BoardLayout layout = BoardLayoutManager.CurrentBoardLayout;
		boardWidth = layout.width;
		boardHeight = layout.height;
		board = new Board[boardWidth, boardHeight];
		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				board [x, y] = new Board(this, x, y);
				board [x, y].position = transform.TransformPoint(CellLocalPosition(x, y));
				board [x, y].panel = new BoardPanel(board [x, y]);
			}
		}

		for (int i = 0; i < layout.panels.Count; i++) {
			CreatePanel(layout.panels [i]);
		}

		if (Mode2048 && SaveManager.Instance.IsSavedStateExists(GridSizeOfBoard())) {
			LoadGameState();
		} else {
			for (int i = 0; i < layout.startingPieces.Count; i++) {
				BoardLayout.PieceInfo pieceInfo = layout.startingPieces [i];
				CreatePiece(pieceInfo.x, pieceInfo.y, pieceInfo.value, pieceInfo.isMixie);
			}
		}

		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				if (board [x, y].panel.pnd != null) {
					board [x, y].panel.pnd.onGameStart(board [x, y]);
				}
			}
		}
		Debug.Log(string.Format("Grid {0} of {1} set up: {2}x{3}", BoardLayoutManager.currentGridIndex + 1, Application.loadedLevelName, boardWidth, boardHeight));
	}

	/// <summary>
	/// Removes every panel (after its onPanelDestroy) and piece and leaves an empty board.
	/// </summary>
	public void DestroyPiecesAndPanels()
	{
		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				BoardPanel bp = board [x, y].panel;
				if (bp.pnd != null) {
					bp.pnd.onPanelDestroy(bp);
					LeanTween.cancel(bp.backPanel);
					Destroy(bp.backPanel);
				}
				if (board [x, y].piece != null) {
					Destroy(board [x, y].piece.thisPiece);
				}
			}
		}
		board = new Board[0, 0];
		boardWidth = 0;
		boardHeight = 0;
	}

	/// <summary>
	/// Puts every cell's position, its panel and its piece where the board's transform now places
	/// them.
	/// </summary>
	public void ReinitializePanelPositions()
	{
		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				board [x, y].position = transform.TransformPoint(CellLocalPosition(x, y));
				if (board [x, y].panel.backPanel != null) {
					board [x, y].panel.backPanel.transform.position = board [x, y].position;
				}
				if (board [x, y].piece != null) {
					board [x, y].piece.thisPiece.transform.position = board [x, y].position;
				}
			}
		}
	}

	public void CheckBoardForTutorials()
	{
		List<TutorialManager.TutorialType> tutorials = BoardLayoutManager.CurrentBoardLayout.tutorialsToTrigger;
		for (int i = 0; i < tutorials.Count; i++) {
			Utils.tutorialManager.TriggerTutorial(tutorials [i]);
		}
	}

	/// <summary>
	/// Makes a power-up usable for the tutorial that enabled it. DestroyTiles gets one charge and is
	/// armed, so the next tile tap spends it.
	/// </summary>
	public void InitializePowerUpsForTutorials(PowerUpType powerUpType)
	{
		switch (powerUpType) {
		case PowerUpType.DestroyTiles:
			destroyTileChargeCounter++;
			powerUpDestoryTile = true;
			break;
		default:
			break;
		}
		Debug.Log(string.Format("Power-up {0} ready for its tutorial.", powerUpType));
	}

	/// <summary>
	/// 2048 mode: saves the pieces, score, moves and time of this grid size and marks the saved game.
	/// </summary>
	public void SaveGameState()
	{
		SaveManager saveManager = SaveManager.Instance;
		LeaderboardManager.GridSize gridSize = GridSizeOfBoard();
		List<string> pieces = new List<string>();
		for (int x = 0; x < boardWidth; x++) {
			for (int y = 0; y < boardHeight; y++) {
				GamePiece piece = board [x, y].piece;
				if (piece != null) {
					pieces.Add(string.Format("{0},{1},{2},{3}", x, y, piece.value, piece.IsMixie));
				}
			}
		}
		ES2.Save(string.Join(";", pieces.ToArray()), SavedGameKey(gridSize, "PIECES"), settings);
		ES2.Save(score, SavedGameKey(gridSize, "SCORE"), settings);
		ES2.Save(movesUsed, SavedGameKey(gridSize, "MOVES"), settings);
		ES2.Save(timeUsed, SavedGameKey(gridSize, "TIME"), settings);
		saveManager.AddSavedStateMarker(gridSize);
		Debug.Log(string.Format("Game saved for {0}: {1} pieces, score {2}, moves {3}.", gridSize, pieces.Count, score, movesUsed));
	}

	/// <summary>
	/// The next load starts fresh. Only 2048 mode saves games, so a level leaves the marker alone.
	/// </summary>
	public void RestartLevelRemoveSavedState()
	{
		if (Mode2048) {
			SaveManager.Instance.RemoveSavedStateMarker(GridSizeOfBoard());
		}
	}

	private void LoadGameState()
	{
		LeaderboardManager.GridSize gridSize = GridSizeOfBoard();
		string pieces = ES2.Load<string>(SavedGameKey(gridSize, "PIECES"), settings);
		foreach (string savedPiece in pieces.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries)) {
			string[] parts = savedPiece.Split(',');
			CreatePiece(int.Parse(parts [0]), int.Parse(parts [1]), int.Parse(parts [2]), bool.Parse(parts [3]));
		}
		score = ES2.Load<int>(SavedGameKey(gridSize, "SCORE"), settings);
		movesUsed = ES2.Load<int>(SavedGameKey(gridSize, "MOVES"), settings);
		timeUsed = ES2.Load<float>(SavedGameKey(gridSize, "TIME"), settings);
		Debug.Log(string.Format("Saved game resumed for {0}: score {1}, moves {2}.", gridSize, score, movesUsed));
	}

	private string SavedGameKey(LeaderboardManager.GridSize gridSize, string part)
	{
		return string.Format("{0}{1}__{2}", savedGamePrefixKey, gridSize, part);
	}

	private LeaderboardManager.GridSize GridSizeOfBoard()
	{
		if (boardWidth == 5) {
			return LeaderboardManager.GridSize.leaderboard_5x5_grid;
		}
		return LeaderboardManager.GridSize.leaderboard_4x4_grid;
	}

	/// <summary>
	/// The grid is centred on the board's origin, x to the right and y up.
	/// </summary>
	private Vector3 CellLocalPosition(int x, int y)
	{
		return new Vector3((x - (boardWidth - 1) / 2f) * CellSize, (y - (boardHeight - 1) / 2f) * CellSize, 0f);
	}

	/// <summary>
	/// A panel's object sits on its cell and carries the panel type's script.
	/// </summary>
	private void CreatePanel(BoardLayout.PanelInfo panelInfo)
	{
		BoardPanel bp = board [panelInfo.x, panelInfo.y].panel;
		bp.durability = panelInfo.durability;
		bp.backPanel = new GameObject(string.Format("Panel_{0}_{1}", panelInfo.x, panelInfo.y));
		bp.backPanel.transform.parent = transform;
		bp.backPanel.transform.localPosition = CellLocalPosition(panelInfo.x, panelInfo.y);
		Utils.autoScale(bp.backPanel);
		bp.pnd = (PanelDefinition)bp.backPanel.AddComponent(Type.GetType(panelInfo.panelType));
		bp.pnd.onPanelCreate(bp);
	}

	private void CreatePiece(int x, int y, int value, bool isMixie)
	{
		GamePiece piece = new GamePiece();
		piece.master = board [x, y];
		piece.value = value;
		piece.IsMixie = isMixie;
		piece.thisPiece = new GameObject(string.Format("Piece_{0}_{1}", x, y));
		piece.thisPiece.transform.parent = transform;
		piece.thisPiece.transform.localPosition = CellLocalPosition(x, y);
		Utils.autoScale(piece.thisPiece);
		PieceTracker tracker = piece.thisPiece.AddComponent<PieceTracker>();
		tracker.piece = piece;
		tracker.boardPosition [0] = x;
		tracker.boardPosition [1] = y;
		board [x, y].piece = piece;
	}

	private IEnumerator RemovePiece(GamePiece piece, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (piece.master.piece == piece) {
			piece.master.piece = null;
		}
		Destroy(piece.thisPiece);
	}
}
