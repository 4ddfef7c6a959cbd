using UnityEngine;

[System.Serializable]
public class Tutorial{
	
	public bool isStartingTutorial = true;// if false the tutorial is triggered off of some sort of mid level event
	public TutorialManager.TutorialType tutorialType;
    public TutorialManager.TutorialPopupType tutorialPopupType; //which of the three popups to use
	public Vector2 relativeScreenSizeOfBox = new Vector2(0.3f,0.2f);
    public Vector2 relativePositionOfBox = new Vector2(0.5f, 0.5f);

	public bool includeImage; // optional
	public Sprite imageToInclude; // optional

	public bool includeArrow; // optional
	public string objectToPointAtUniqueID = "none"; // optional
	public GameObject objectToPointAt;
	public TutorialManager.PointDirection arrowPointDirection;

    public string textInPopup = string.Empty;

	public TutorialManager.TutorialDestroyCondition tutorialDestroyCondition;
	public bool onlyCompleteIfLevelIsFinished = false;
	public bool completed;
	public bool isActive;

	public bool manualSize;
	public bool manualPosition;

	public Sprite imageOverlayToInclude; 
	public bool includeImageOverlay; 

	public int forwardTweenGroup;// this gets used in the demo tutorial at the start of a level to have multiple objects tween in one after the other

	public bool multiTriggerTutorial;
	public string multiTriggerString = string.Empty; // ex: swipe %d times
	public int multiTriggerGoalNumber;
	public int multiTriggerCurrentNumber;
	/// <summary>
	/// Never saved, so it always starts false.
	/// </summary>
	[System.NonSerialized]
	public bool multiTriggerStarted = false;

	public string tutCompletePopupText = string.Empty;
	public bool useTutorialCompletePopup;

	public bool gridTransitionOnComplete;

	public bool alphaTweenInObject;

	public TutorialManager.TutorialType transitionTutorial;
	public bool useTransitionTutorial;

	public bool inSceneObject;

	public bool disableObjectives;
	public bool alwaysPlay;

	public float tutorialFinishedDelayTime;

	public bool lvlCompleteOnFinish;

	public bool enableRemoveTilePowerUp;
	public bool enableWildcardPowerUp;
	public bool enableBiggerTilesPowerUp;
	public bool enableHungryMixieInBonusMode;

	public Tutorial(TutorialManager.TutorialType TutType){
		this.tutorialType = TutType;
		// Completion comes from save data, not the asset's serialized value.
		completed = SaveManager.Instance.CheckTutorialCompleted (tutorialType);
	}

	/// <summary>
	/// Counters and isActive are reset here because serialized values would otherwise carry over
	/// between runs.
	/// </summary>
	public void Init(){
		multiTriggerCurrentNumber = 0;
		multiTriggerStarted = false;
		isActive = false;

		if (objectToPointAtUniqueID != "none") {
			// Found by name. GameObject.Find only returns active objects.
			objectToPointAt = GameObject.Find (objectToPointAtUniqueID);
		}

		// Re-read so saved progress overrides whatever the asset holds.
		completed = SaveManager.Instance.CheckTutorialCompleted (tutorialType);
	}

}
