/*
 * Loads the level that a selection button last registered through SetLevelReference when this
 * object is clicked through NGUI's UIEventListener.
 */
using UnityEngine;

public class LoadLevelScript : MonoBehaviour {
	
	public LevelInfo referenceLevelInfo;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(this.gameObject).onClick = LoadTheLevel;
	}
	
	public void SetLevelReference(GameObject g)
	{
		referenceLevelInfo = g.GetComponent<LevelButtonUpdater>().thisLevelInfo;
	}
	
	private void LoadTheLevel(GameObject g)
	{
		// A tutorial level loads its tutorial scene first when GetTutorialLevelStatus is false,
		// caching the level scene alongside it; otherwise the level scene loads directly.
		if(referenceLevelInfo.isTutorial && referenceLevelInfo.turorialSceneToLoadFileName != string.Empty)
		{
			if(!SaveManager.Instance.GetTutorialLevelStatus(referenceLevelInfo.turorialSceneToLoadFileName))
			{
				SaveManager.Instance.CreateLevelToLoadCache(referenceLevelInfo.turorialSceneToLoadFileName, referenceLevelInfo.levelSceneFileName );
				Application.LoadLevel(referenceLevelInfo.turorialSceneToLoadFileName);
			}
			else
			{
				Application.LoadLevel(referenceLevelInfo.levelSceneFileName);
			}
		}
		else
		{
			Application.LoadLevel(referenceLevelInfo.levelSceneFileName);
		}
	}
}
