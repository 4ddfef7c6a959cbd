/*
 * Handles pointer events on one board piece. A completed click sends its board coordinates to
 * Relay.onPieceClick. A press with the destroy-tile power-up armed removes a piece that is neither
 * frozen nor a mixie and disarms the power-up.
 */
using UnityEngine;

public class PieceTracker : MonoBehaviour {
    [HideInInspector]
    public GamePiece piece;
    public bool debugThisTile;

    [HideInInspector]
    public GameManager gm = Utils.gameManager;
    [HideInInspector]
    public int[] boardPosition = new int[2];

    void OnMouseDown() {
        debugThisTile = !debugThisTile;

        if (gm.powerUpDestoryTile && !piece.master.isFrozen && !piece.IsMixie)
        {
            gm.destroyTileChargeCounter--;
            LeanTween.scale(piece.thisPiece, piece.thisPiece.transform.localScale * 0.1f, 0.3f);
            Utils.pieceToSpecialDestroy = piece;
            AnimationManager.Animate(piece.position, AnimationManager.SpecialRemoveTileAnim, gm.gameObject);
            gm.powerUpDestoryTile = false;
            Utils.tutorialManager.TutorialDoneFromScript(TutorialManager.TutorialType.DestroyPowerup);
        }
    }

    void OnMouseUp() {
    }

    void OnMouseUpAsButton() {
        Relay.onPieceClick(boardPosition[0], boardPosition[1]);
    }

    void Update() {
    }
}
