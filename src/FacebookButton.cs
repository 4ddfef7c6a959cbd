/*
 * Keeps the button active only while the Facebook SDK reports no logged-in user, checking every
 * frame; a GameSparks login-success handler applies the same rule.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour 
{
	// Use this for initialization
	void Awake () {		
		GameSparksManager APIManager = GameObject.Find ("APIManager").GetComponent<GameSparksManager> ();
	}

	void Update () 
	{
		FacebookButtonVisibility( !FB.IsLoggedIn );

	}
	
	void gameSparksManager_GameSparksFacebookLoginSuccessful( bool success )
	{
		FacebookButtonVisibility( !success );
	}

	void FacebookButtonVisibility( bool isVisible )
	{
		if( isVisible )
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}

	}
}
