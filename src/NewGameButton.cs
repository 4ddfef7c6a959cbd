/*
 * Starts a new game for the saved grid size: if a saved game exists it opens the confirmation
 * popup, otherwise it runs the OK button's click handlers at once, as if the player had confirmed.
 */
using UnityEngine;

public class NewGameButton : MonoBehaviour 
{
	public GameObject NewGamePopup;
	public UIButton OkButton;

	public void RemoveSaveState()
	{
		LeaderboardManager.GridSize gridSize = SaveManager.Instance.LoadGridSize();
		SaveManager.Instance.RemoveSavedStateMarker( gridSize );
	}

	public void StartNewGame()
	{
		LeaderboardManager.GridSize gridSize = SaveManager.Instance.LoadGridSize();
		if( SaveManager.Instance.IsSavedStateExists( gridSize ) )
		{
			ToggleTween popupToggleTween = NewGamePopup.GetComponent<ToggleTween>();
			if( popupToggleTween != null )
			{
				popupToggleTween.PlayFowardTweenGroup();
			}
		}
		else
		{
			foreach( EventDelegate eventDelegate in OkButton.onClick )
			{
				eventDelegate.Execute();
			}
		}
	}
}
