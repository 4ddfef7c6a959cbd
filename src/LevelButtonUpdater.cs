/*
 * Sets up one level-selection button from the level at worldNumber and levelNumber in the shared
 * LevelManager. It loads the saved high score, colours the three stars against their thresholds,
 * and wires the click to register this button with the PlayButton's LoadLevelScript. Update keeps
 * the button's interactable flag matching the level's enabled flag and retries the lookup while
 * the level data is null.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelButtonUpdater : MonoBehaviour {
	private LevelManager thisLevelManager;
	private UnityEngine.UI.Button thisButton;
	[HideInInspector]
	public LevelInfo thisLevelInfo;
	public ObjectivesList thisLevelsObjectiveList;
	
	public bool levelComplete = false;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public Sprite starFullSprite;
	public Sprite starEmptySprite;
	
	public int worldNumber;
	public int levelNumber;
	
	// Use this for initialization
	void Start () {
		Initialize();
	}
	
	public void Initialize()
	{
		thisLevelManager = UpdateLevelSelectorMap.thisLevelManager;
		if(thisLevelManager == null)
			Debug.Log ("thisLevelManager == null. GameObject: "+this.gameObject);
		else
			thisLevelInfo = thisLevelManager.worldList[worldNumber-1].levelSelectionButtons[levelNumber-1];
			
		//Load high score
		thisLevelInfo.highScoreObtained = SaveManager.Instance.LoadHighScore(thisLevelInfo.levelSceneFileName);
		
		//Get reference to button
		thisButton = this.gameObject.GetComponent<Button>();
		
		if(thisLevelsObjectiveList == null)
		{
			// Falls back to an ObjectivesList asset under Resources named after the level's scene.
			thisLevelsObjectiveList = (ObjectivesList)Resources.Load("LevelConfig/ObjectiveInfo/"+thisLevelInfo.levelScene.name,typeof(ObjectivesList));
		}
		
		if(thisLevelInfo != null)
		{
			// Each star is judged on its own; for example, a high score of 1500 with thresholds
			// 1000, 2000 and 3000 fills only star 1.
			if(thisLevelInfo.highScoreObtained >= thisLevelInfo.oneStarScoreReqd)
			{
				star1.GetComponent<Image>().color = ButtonCustomization.filledStarColor;
				thisLevelInfo.star1obtained = true;
			}
			else
			{
				star1.GetComponent<Image>().color = ButtonCustomization.emptyStarColor;
				thisLevelInfo.star1obtained = false;
			}
				
			if(thisLevelInfo.highScoreObtained >= thisLevelInfo.twoStarScoreReqd)
			{
				star2.GetComponent<Image>().color = ButtonCustomization.filledStarColor;
				thisLevelInfo.star2obtained = true;
			}
			else
			{
				star2.GetComponent<Image>().color = ButtonCustomization.emptyStarColor;
				thisLevelInfo.star2obtained = false;
			}
			
			if(thisLevelInfo.highScoreObtained >= thisLevelInfo.threeStarScoreReqd)
			{
				star3.GetComponent<Image>().color = ButtonCustomization.filledStarColor;
				thisLevelInfo.star3obtained = true;
			}
			else
			{
				star3.GetComponent<Image>().color = ButtonCustomization.emptyStarColor;
				thisLevelInfo.star3obtained = false;
			}
	
			// Clicking does not load the level; it only records this button on the PlayButton,
			// whose own click does the loading.
			GetComponent<Button>().onClick.AddListener(()=>{ GameObject.Find("PlayButton").GetComponent<LoadLevelScript>().SetLevelReference(this.gameObject); });
			
			
			//Update objective
			if(thisLevelsObjectiveList != null)
				thisLevelsObjectiveList.levelName = thisLevelInfo.levelName;
		}
		else
		{
			Debug.Log ("The objective list for a level button in the level selection screen was not set. Open the nordabex level manager and make sure that all levels in the level selection screen have a scene associated with that level. Then that each scene has an objectiveinfo file associated with it.");
			Debug.Log ("Amplifying Info: A level must be completely created with objective info and then dragged into the level scene field in the level manager before it will work on the selection screen.");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(thisLevelInfo != null)
		{
			//Update button graphics and level enabled
			if(thisLevelInfo.enabled && !thisButton.interactable){
				thisButton.interactable = true;
			} else if(!thisLevelInfo.enabled && thisButton.interactable){
				thisButton.interactable = false;
			}
		}
		else
		{
			Debug.Log ("button's levelInfo was null: "+this.gameObject);
			// Repeats the same lookup each frame until it returns level data.
			thisLevelInfo = thisLevelManager.worldList[worldNumber-1].levelSelectionButtons[levelNumber-1];
			if(thisLevelInfo != null)
			{
				Debug.Log ("corrected. No longer null for button: "+this.gameObject);
			}
		}
	}
}
