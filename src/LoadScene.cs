/*
 * Shows a loading screen and loads a scene by name. Two entry points first cache the loaded scene
 * in SaveManager with a second name: the current scene, or SceneToLoadName for a tutorial.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour
{
	public Object SceneToLoad;
	public GameObject LoadingScreen;
	
	/// <summary>
	/// Every load here uses this name, not the SceneToLoad object.
	/// </summary>
	[HideInInspector]
	public string SceneToLoadName;
	
    public void Load()
    {
		LoadingScreen.gameObject.SetActive(true);
        Application.LoadLevel(SceneToLoadName);
    }
	
	public void LoadWithReferenceBackToLanding(){
		
		AnalyticsManager.ClickedOnTutorial();
		
		SaveManager.Instance.CreateLevelToLoadCache(SceneToLoadName, Application.loadedLevelName);
	
		LoadingScreen.gameObject.SetActive(true);
		Application.LoadLevel(SceneToLoadName);
		
	}
	
	public void LoadTutorialWithReferenceToGameScene(string tutorialScene)
	{
		SaveManager.Instance.CreateLevelToLoadCache(tutorialScene, SceneToLoadName);
		LoadingScreen.gameObject.SetActive(true);
		Application.LoadLevel(tutorialScene);
	}
}
