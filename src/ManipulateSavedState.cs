/*
 * Rewrites saved level progress. It either wipes all PlayerPrefs or records a score of 10000 for
 * every level, or for the first N levels, across all worlds in order, and then reloads the level
 * map.
 */
using UnityEngine;

public class ManipulateSavedState : MonoBehaviour
{
    public void ResetPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        RefreshGame();
    }

    public void UnlockAllLevels()
    {
        foreach (WorldInfo currentWorld in UpdateLevelSelectorMap.thisLevelManager.worldList)
        {
            foreach (LevelInfo levelData in currentWorld.levelSelectionButtons)
            {
                SaveManager.Instance.SaveHighScore(10000, levelData.levelSceneFileName);               
            }
        }
        RefreshGame();
    }
	
	
	public static void UnlockUpToLevel(int levelNumber)
    {   
		int i = 0;
		
        foreach (WorldInfo currentWorld in UpdateLevelSelectorMap.thisLevelManager.worldList)
        {
            foreach (LevelInfo levelData in currentWorld.levelSelectionButtons)
            {						
				// i counts levels across all worlds. For example, levelNumber 3 scores the levels
				// with i = 0, 1 and 2, and 0 or less scores none. This method does not call
				// RefreshGame.
				if (i + 1 <= levelNumber)
				{
                	SaveManager.Instance.SaveHighScore(10000, levelData.levelSceneFileName);    
				}
				i++;
            }
        }
    }
	
	
	private void RefreshGame(){
		// Loads the LevelManager asset from Resources and rebuilds its map from the new scores.
		LevelManager levelManager = Resources.Load<LevelManager>("LevelConfig/LevelManagerBase");
		levelManager.InitMap();
	}
}
