using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Hands ad requests on to Chartboost.
/// </summary>
public class AdManager : MonoBehaviourSingleton<AdManager> {

	public void ShowMoreGames()
	{
		Chartboost.showMoreApps(CBLocation.Default);
	}
}
