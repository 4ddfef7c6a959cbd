/*
 * Receives by method name the animation events that EndGameAnimation adds to each falling mixie's
 * clip: eating, game over, restart and removal.
 */
using UnityEngine;

public class AnimationBufferToMixie : MonoBehaviour
{
	private Lifespan mixiesLifespanScript;
	
	public void ActivateMixieEating ( Object pieceEaten)
	{
		GameObject mixie = gameObject.transform.GetChild (0).gameObject;
		mixiesLifespanScript = mixie.GetComponent<Lifespan> ();
		// The event's object parameter is the eaten piece's GameObject; its tracker's piece is
		// handed to that piece's master as the piece to destroy.
		mixiesLifespanScript.tilePieceTracker = (pieceEaten as GameObject).GetComponent<PieceTracker> ();
		mixiesLifespanScript.tilePieceTracker.piece.master.pieceToDestroySlot = mixiesLifespanScript.tilePieceTracker.piece;
		mixiesLifespanScript.anim.SetTrigger ("ateTile");
	}
	
	public void TriggerGameManagerGameOver( ){
		Utils.gameManager.gameObject.GetComponent<Animator> ().SetTrigger ("gameOver");
	}

	public void TriggerRestart ()
	{
		Utils.swipeManager.DisableAllInput();
		// A heart is lost only outside 2048 mode, and only if the player has not won.
		if ( Utils.gameManager.Mode2048 ) {


		} else {
			LoseHeartCheck();
		}

		AnalyticsManager.RestartGame( Application.loadedLevelName );

		Application.LoadLevel( Application.loadedLevelName );
		Utils.gameManager.RestartLevelRemoveSavedState();
	}

	public void SelfDestruct (){
		Destroy (gameObject);
	}

	void LoseHeartCheck(){
		if(!Utils.gameManager.HasPlayerWon){
			HeartManager.Instance.PlayerLosesHeart();
		}
	}

}
