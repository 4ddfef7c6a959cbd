/*
 * Button handler that asks the AdManager singleton to show more games.
 */
using UnityEngine;

public class MoreGamesButton : MonoBehaviour {
	
	public void ClickMoreGamesButton()
	{
		MonoBehaviourSingleton<AdManager>.Instance.ShowMoreGames();
	}
}
