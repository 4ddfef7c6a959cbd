/*
 * Shrinks the game manager's object to almost nothing, swaps in the next grid, then grows it back,
 * keeping gridAnimating true throughout. The shrink tween ends by calling the tutorial manager's
 * InitBetweenGridAction, and CreateNewGrid must follow to rebuild the board and tween it back to
 * full scale. Its Animator stays disabled from the shrink until CreateNewGridAnimationDone.
 */
using UnityEngine;
using System;

public class GridTransitionAnim {
	public bool gridAnimating = false;
	private float tweenOutTime;
	private float tweenInTimeNextGrid;

	public GridTransitionAnim(float newTweenOutTime, float newTweenInTimeNextGrid){
		tweenOutTime = newTweenOutTime;
		tweenInTimeNextGrid = newTweenInTimeNextGrid;
	}

	public void InitiateGridTransitionAnimation(System.Object sender, ObjectiveCompleteEventArgs e){
		gridAnimating = true;
		DestroyCurrentGrid();
	}

	public void InitiateGridTransitionAnimation(){
		gridAnimating = true;
		DestroyCurrentGrid();
	}

	void DestroyCurrentGrid(){
		gridAnimating = true;
		Action tut = Utils.tutorialManager.InitBetweenGridAction;
		Animator animator = Utils.gameManager.gameObject.GetComponent<Animator>();
		if (animator != null) {
			animator.enabled = false;
		}
		LeanTween.scale(Utils.gameManager.gameObject, new Vector3(0.0000001f, 0.0000001f, 1f), tweenOutTime).setOnComplete(tut);

	}

	public void CreateNewGrid(){
		Utils.gameManager.DestroyPiecesAndPanels();

		// Advanced before NewGridSetup so the setup builds the next grid, not the one just
		// cleared.
		Utils.gameManager.BoardLayoutManager.currentGridIndex++;
		Utils.gameManager.NewGridSetup();


		Action call = CreateNewGridAnimationDone;
		LeanTween.scale(Utils.gameManager.gameObject, new Vector3(1f, 1f, 1f), tweenInTimeNextGrid).setOnComplete(call);
	}

	void CreateNewGridAnimationDone(){
		Utils.gameManager.ReinitializePanelPositions();
		gridAnimating = false;
		Animator animator = Utils.gameManager.gameObject.GetComponent<Animator>();
		if (animator != null) {
			animator.enabled = true;
		}
		Utils.tutorialManager.CheckForAdditionalPopupOnGridTransition();

		Utils.gameManager.CheckBoardForTutorials();
	}


}
