/*
 * Clears the board at the end of a game by dropping earned mixies onto each piece.
 * GameBoardClearAnim gathers the earned mixie prefabs, picks the total duration and starts
 * ClearBoardWithMixies, which visits the occupied cells in random order and calls
 * AnimateFallingPrefab for each. That method builds an AnimationClip at runtime that flies a mixie
 * from the top of the game area to the piece and sends ActivateMixieEating at the midpoint. The
 * clip then drops the mixie below the board and sends SelfDestruct; the last mixie also sends the
 * game-over or restart event. The lostGameActived flag lets the sequence start only once per
 * instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EndGameAnimation : MonoBehaviour {

	private List<Board> eatableBoards;
	private List<GameObject> usableMixiePrefabs;
	/// <summary>
	/// Exclusive upper bound for choosing a random prefab from usableMixiePrefabs.
	/// </summary>
	private int usableMixieCount;

	public GameObject fallingMixieHolderPrefab;
	private bool lostGameActived = false;
	/// <summary>
	/// Overwritten by GameBoardClearAnim with one of the two totals below; ClearBoardWithMixies
	/// spreads the spawns over it.
	/// </summary>
	public float totalTimeOfAnimation = 3f;
	public float totalTimeOfGameOverAnim = 3.5f;
	public float totalTimeOfRegularBoardClear = 2.5f;
	/// <summary>
	/// Length of one mixie's clip; the first half is the descent to the piece, where the eat event
	/// fires.
	/// </summary>
	public float totalTimeOfEachFall = 1f;

	void Awake(){
		eatableBoards = new List<Board> ();
		usableMixiePrefabs = new List< GameObject >();
	}

	public void GameBoardClearAnim ( bool fromGameOver )
	{
		// Nothing here clears this flag, so later calls on the same instance do nothing.
		if(!lostGameActived){
			lostGameActived = true;
			
			for( int i = 0 ; i < MasterMixieManager.thisMixieManager.mixieList.Count ; i ++ ){
				if(MasterMixieManager.thisMixieManager.mixieList[i].mixieEarned){
					usableMixiePrefabs.Add( MasterMixieManager.thisMixieManager.mixieList[i].inGameMixieGameObject );
				}
			}
			
			usableMixieCount = usableMixiePrefabs.Count;

			if ( fromGameOver ) {
				totalTimeOfAnimation = totalTimeOfGameOverAnim;

			} else {
				totalTimeOfAnimation = totalTimeOfRegularBoardClear;
			}

			StartCoroutine ( ClearBoardWithMixies ( fromGameOver ) );
		}
	}
	
	public IEnumerator ClearBoardWithMixies ( bool fromGameOver ) {
		// The board is indexed [row, column]; only cells whose piece is a game piece get a mixie.
		for ( int i = 0; i < Utils.gameManager.boardHeight; i ++ ) {
			for ( int j = 0; j < Utils.gameManager.boardWidth; j ++ ) {
				if ( Utils.gameManager.board [i, j].piece != null &&
				     Utils.gameManager.board [i, j].piece.isGamePiece == true ) {
					eatableBoards.Add ( Utils.gameManager.board [i, j] );
				}
			}
		}
		
		while ( eatableBoards.Count > 0 ) {
			UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
			int randomIndex = UnityEngine.Random.Range ( 0, eatableBoards.Count );
			// Only the final remaining cell is flagged as the last mixie, so exactly one clip
			// carries the game-over or restart event.
			if ( eatableBoards.Count != 1 ) {
				AnimateFallingPrefab ( eatableBoards [randomIndex], false , fromGameOver );
			} else {
				AnimateFallingPrefab ( eatableBoards [randomIndex], true, fromGameOver );
			}

			eatableBoards.RemoveAt ( randomIndex );
			// The wait is random, up to the total time divided by the cells still left: with 2.5
			// seconds and 9 cells left it is at most about 0.28 seconds, so gaps widen as the
			// board empties.
			yield return new WaitForSeconds( UnityEngine.Random.Range(0f, totalTimeOfAnimation / eatableBoards.Count  )  );
		}
	}

	private void AnimateFallingPrefab ( Board board, bool lastMixie, bool fromGameOver ) {

		RectTransform gameAreaRectTransform = Utils.gameManager.transform.parent.GetComponent<RectTransform> ();
		Transform pieceTransform = board.piece.thisPiece.transform;
		Transform gameManagerTransform = Utils.gameManager.gameObject.transform;
		
		Vector3[] fourCornersArray = new Vector3[4];
		gameAreaRectTransform.GetWorldCorners (fourCornersArray);
		
		var bottomLeft = fourCornersArray [0];
		var topRight = fourCornersArray [2];

		// All positions are converted into the game manager's local space; this value is a quarter
		// of the top-right corner's local x and sets the sideways wobble range.
		float widthOfRect = gameManagerTransform.InverseTransformPoint ( topRight ).x / 4f;
		float xStartPosition = UnityEngine.Random.Range ( gameManagerTransform.InverseTransformPoint ( bottomLeft ).x, gameManagerTransform.InverseTransformPoint ( topRight ).x );

		float xPos = UnityEngine.Random.Range ( xStartPosition - widthOfRect , xStartPosition + widthOfRect );
		float xMidPosition = UnityEngine.Random.Range ( xStartPosition - widthOfRect , xStartPosition + widthOfRect ) ;

		// The mixie starts at a random x along the top edge and ends its descent on the piece's
		// origin; z is -0.5 for every key.
		Vector3 topPosition = new Vector3 ( xStartPosition , gameManagerTransform.InverseTransformPoint ( topRight ).y , -.5f ) ;
		Vector3 finalPosition = new Vector3 ( gameManagerTransform.InverseTransformPoint ( pieceTransform.TransformPoint ( Vector3.zero )).x , gameManagerTransform.InverseTransformPoint ( pieceTransform.TransformPoint ( Vector3.zero )).y, -.5f );
		Vector3 endPosition = new Vector3 ( Utils.gameManager.gameObject.transform.InverseTransformVector ( pieceTransform.TransformPoint ( Vector3.zero ) ).x + 0f, Utils.gameManager.gameObject.transform.InverseTransformVector ( bottomLeft ).y * 1.25f, -.5f );

		GameObject currentFallingPanelHolder = NGUITools.AddChild ( Utils.gameManager.gameObject, fallingMixieHolderPrefab );
		currentFallingPanelHolder.transform.position += new Vector3 ( 0f, 0f, -.5f );
		GameObject tempMixie = NGUITools.AddChild ( currentFallingPanelHolder, usableMixiePrefabs[UnityEngine.Random.Range(0 , usableMixieCount)] );
		Utils.autoScale (currentFallingPanelHolder);
		Vector3 shrinkVec = currentFallingPanelHolder.transform.localScale;

		tempMixie.renderer.sortingLayerName = "Mixies";
		
		Animation currentFallingAnim = currentFallingPanelHolder.GetComponent<Animation> ();

		AnimationClip fallClip = new AnimationClip ();
		float midWayPoint = totalTimeOfEachFall / 2f;
		// With a 1 second fall the x keys sit at 0, 0.167, 0.333 and 0.5 seconds, wobbling through
		// two random points before settling on the piece.
		Keyframe[] xKeyFrames = new Keyframe[4];
		xKeyFrames [0] = new Keyframe ( 0, topPosition.x );
		xKeyFrames [1] = new Keyframe ( ( midWayPoint / 3f) , ( xPos ) );
		xKeyFrames [2] = new Keyframe ( ( ( 2f * midWayPoint )/3f) , (xMidPosition) );
		xKeyFrames [3] = new Keyframe ( midWayPoint , finalPosition.x );
		AnimationCurve xCurve = new AnimationCurve (xKeyFrames);
		fallClip.SetCurve ("", typeof(Transform), "localPosition.x", xCurve);		
		
		// y reaches the piece at 0.5 and holds there until 0.75 while eating. It then drops at 1.0
		// to endPosition.y, which is 1.25 times the transformed bottom-left y.
		Keyframe[] yKeyFrames = new Keyframe[4];		
		yKeyFrames [0] = new Keyframe ( 0, topPosition.y );
		yKeyFrames[1] = new Keyframe ( midWayPoint, finalPosition.y );
		yKeyFrames[2] = new Keyframe ( ( 3f * midWayPoint )/ 2f, finalPosition.y );
		yKeyFrames[3] = new Keyframe ( totalTimeOfEachFall, endPosition.y );
		AnimationCurve yCurve = new AnimationCurve(yKeyFrames);
		fallClip.SetCurve ("", typeof(Transform), "localPosition.y", yCurve);

		Keyframe[] zKeyFrames = new Keyframe[4];		
		zKeyFrames [0] = new Keyframe ( 0, topPosition.z );
		zKeyFrames[1] = new Keyframe ( midWayPoint, finalPosition.z );
		zKeyFrames[2] = new Keyframe ( ( 3f * midWayPoint )/ 2f, finalPosition.z );
		zKeyFrames[3] = new Keyframe ( totalTimeOfEachFall, endPosition.z );
		AnimationCurve zCurve = new AnimationCurve(zKeyFrames);
		fallClip.SetCurve ("", typeof(Transform), "localPosition.z", zCurve);
		
		// The holder grows on x and y from half its auto-scaled size to full size during the
		// descent.
		Keyframe[] shrinkKeyFrames = new Keyframe[2];		
		shrinkKeyFrames [0] = new Keyframe ( 0, shrinkVec.x * .5f );
		shrinkKeyFrames [1] = new Keyframe ( midWayPoint, shrinkVec.x );
		AnimationCurve shrinkCurve = new AnimationCurve (shrinkKeyFrames);
		fallClip.SetCurve ("", typeof(Transform), "localScale.x", shrinkCurve);
		fallClip.SetCurve ("", typeof(Transform), "localScale.y", shrinkCurve);
		
		currentFallingAnim.AddClip (fallClip, "fallClip");
		
		//eatingTimer
		AnimationEvent eatingEvent = new AnimationEvent ();
		eatingEvent.time = midWayPoint;
		eatingEvent.functionName = "ActivateMixieEating";
		eatingEvent.objectReferenceParameter = board.piece.thisPiece;
		// RequireReceiver makes Unity log an error if no component on the holder has a method of
		// this name.
		eatingEvent.messageOptions = SendMessageOptions.RequireReceiver;
		currentFallingAnim ["fallClip"].clip.AddEvent (eatingEvent);
		
		//selfDestroy
		AnimationEvent currentFallingPrefabSelfDestruct = new AnimationEvent ();
		currentFallingPrefabSelfDestruct.time = totalTimeOfEachFall;
		currentFallingPrefabSelfDestruct.functionName = "SelfDestruct";
		currentFallingPrefabSelfDestruct.messageOptions = SendMessageOptions.RequireReceiver;
		currentFallingAnim ["fallClip"].clip.AddEvent (currentFallingPrefabSelfDestruct);

		// Fires at the clip's end, alongside SelfDestruct.
		if (lastMixie) {
			//restartLevel
			AnimationEvent restartLevelEvent = new AnimationEvent ();
			restartLevelEvent.time = totalTimeOfEachFall;
			if ( fromGameOver ) {
				restartLevelEvent.functionName = "TriggerGameManagerGameOver";
			} else {
				restartLevelEvent.functionName = "TriggerRestart";
			}
			restartLevelEvent.messageOptions = SendMessageOptions.RequireReceiver;
			currentFallingAnim ["fallClip"].clip.AddEvent (restartLevelEvent);
		}
		currentFallingAnim ["fallClip"].blendMode = AnimationBlendMode.Blend;
		MonoBehaviourSingleton<SoundManager>.Instance.PlaySound( SoundManager.SoundTypes.GS_MixieFlyIn, 0 );
		currentFallingAnim.Play ("fallClip");
	}
		
	public IEnumerator ClearBoardOfPanelsAndGameOver(){

		yield return new WaitForSeconds(1f);
	}
}
