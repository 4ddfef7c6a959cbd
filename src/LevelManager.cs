/*
 * Holds the worlds and their levels as a ScriptableObject. InitMap walks every level in map order,
 * loads its saved high score, counts the levels that reached their one-star score and sets each
 * level's enabled flag. The first level on the map is unlocked. Every other level is unlocked when
 * the level before it in map order reached one star. Across worlds, the level before is the last
 * level of the nearest earlier world that has any.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelManager : ScriptableObject {
    [SerializeField]
	public List<WorldInfo> worldList;
	/// <summary>
	/// Count of levels whose high score meets their one-star score; reset to zero at the start of
	/// each InitMap.
	/// </summary>
	public int splineTrackerIndex;

	public void InitMap()
    {
        if (worldList == null)
            worldList = new List<WorldInfo>(0);

		splineTrackerIndex = 0;
		// Go through all world list indixes
        for (int w = 0; w < worldList.Count; w++)
        {
            if (worldList[w].levelSelectionButtons == null)
                worldList[w].levelSelectionButtons = new List<LevelInfo>();

            for (int l = 0; l < worldList[w].levelSelectionButtons.Count; l++)
            {
                LevelInfo thisLevel = worldList[w].levelSelectionButtons[l];
                thisLevel.highScoreObtained = SaveManager.Instance.LoadHighScore(thisLevel.levelSceneFileName);
                LevelInfo prevLevel = new LevelInfo();
                //Enable and Disable levels
                if (thisLevel.highScoreObtained >= thisLevel.oneStarScoreReqd)
                {
                    splineTrackerIndex++;
                    Debug.Log("thisLevel: " + thisLevel.levelName + " has a highScore greater than oneStarScore.");
                    Debug.Log("splineTrackerIndex: " + splineTrackerIndex);
                }
                if (l > 0)
                {
                    prevLevel = worldList[w].levelSelectionButtons[l - 1];
                }
                else if (w > 0)
                {
                    // The first level of a later world depends on the last level of the nearest
                    // earlier world that has levels; with none, it is the map's first level.
                    prevLevel = null;
                    for (int pw = w - 1; pw >= 0 && prevLevel == null; pw--)
                        if (worldList[pw].levelSelectionButtons.Count > 0)
                            prevLevel = worldList[pw].levelSelectionButtons[worldList[pw].levelSelectionButtons.Count - 1];
                    if (prevLevel == null)
                        thisLevel.enabled = true;
                }
                else if (w == 0 && l == 0)
                {
                    prevLevel = null;
                    thisLevel.enabled = true;
                }
                // For example, a previous high score of 800 against a one-star score of 1000 locks
                // this level, and 1000 or more unlocks it; with no previous level, the true set
                // above stays.
                if (prevLevel != null && prevLevel.highScoreObtained >= prevLevel.oneStarScoreReqd)
                {
                    thisLevel.enabled = true;
                }
                else if(prevLevel != null)
                {
                    thisLevel.enabled = false;
                }
            }
        }
	}
}
