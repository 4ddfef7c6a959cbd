/*
 * Serializable record of one mixie: its type, display texts, earned and viewed flags, its earned
 * and not-earned prefabs and the achievement tied to it.
 */
using UnityEngine;

[System.Serializable]
public class MixieInfo {

    public GameManager.MixiePieces mixieType;

    public string mixieName = string.Empty;
	public bool mixieEarned;
	public string lockedText = string.Empty;
	public string unlockText = string.Empty;
	public GameObject mixiePlaceHolderObj;
	public GameObject notEarnedMixiePrefab;
	public GameObject earnedMixiePrefab;
	public GameObject inGameMixieGameObject;
	public AchievementManager.MixieAchievements achievementEarned;
	public bool mixieViewed;
}
