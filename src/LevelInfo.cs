using UnityEngine;

/// <summary>
/// Scores should rise from one to three stars.
/// </summary>
[System.Serializable] // need this to appear in inspector
public class LevelInfo{

    public string tutorialSceneName = string.Empty; // if theres a tutorial for this level, a scripted one not a popup one, populate this field
	public string levelName = string.Empty; // used for editor only
	public int highScoreObtained;
	public bool star1obtained;
	public bool star2obtained;
	public bool star3obtained;
	public bool enabled;
	public bool isTutorial;
	public bool tutorialCompleted;

	public int oneStarScoreReqd = 1000;
	public int twoStarScoreReqd = 2000;
	public int threeStarScoreReqd = 3000;

	/// <summary>
	/// Object here is UnityEngine.Object, since System is not imported.
	/// </summary>
	public Object tutorialSceneToLoad;
	public string turorialSceneToLoadFileName;
	public Object levelScene;
	public string levelSceneFileName;
	public GameObject levelPlaceHolderObj;
}
