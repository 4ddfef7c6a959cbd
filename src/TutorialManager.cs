/*
 * Runs an in-game tutorial system: it loads one Tutorial record per TutorialType from a Resources
 * asset, queues the records that game code triggers by type, and shows them one at a time as boxed
 * popups (text, image, checkmark) or as box-less on-screen text, optionally with an arrow placed
 * over a scene object. Update shows the head of the queue only while queueEnabled is true, and
 * showing a popup clears that flag. The flag is set again when the tutorial finishes through
 * TutorialFinished or TutorialDoneFromScript, or when a between-grid step ends. currentTutIndex
 * marks the shown record in tutList and is -1 between tutorials. Completion is saved through
 * SaveManager either at once or, for end-of-level tutorials, later by SaveCompletedTutorials.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System;


[System.Serializable]
public class TutorialManager : MonoBehaviour
{

    /// <summary>
    /// How a shown tutorial ends. Checkmark ends it in TutorialPopupAcknowledged. Any other value
    /// leaves the queue held until TutorialDoneFromScript or another caller finishes it. Checkmark
    /// is the only value this file compares against.
    /// </summary>
    public enum TutorialDestroyCondition
    {
        Checkmark,
        AnyScreenInput,
        TutorialDoneFromScriptTrigger,
        TutorialDestroyPopupTrigger
    }
    /// <summary>
    /// NoBoxTextOnly and NoBoxTextOnlyWithArrow are the only values tested here. They send the text
    /// to the on-screen top or middle labels instead of a popup box. For every other value the box
    /// is used, and includeImage chooses between the image popup and the text popup.
    /// </summary>
    public enum TutorialPopupType
    {
        BoxTextOnly,
        BoxTextAndImage,
        BoxImageOnly,
        BoxTextOnlyWithArrow,
        BoxTextAndImageWithArrow,
        BoxImageOnlyWithArrow,
        NoBoxTextOnly,
        NoBoxTextOnlyWithArrow,
    }
    /// <summary>
    /// PopulateTutorialListUsingTutTypeEnum matches records to these values by their integer value,
    /// 0 to 22 for the 23 values. Because of that, the record tied to a type depends on the value's
    /// position in this list.
    /// </summary>
    public enum TutorialType
    {
        LevelSelectionScreen,
        HowToSwipe,
        HowToMergeATile,
        SpecificTileObjective,
        PassoverPanel,
        LevelComplete,
        LockedTileObjective,
        GeneralMixie,
        LostMixie,
        LostMixieObjective,
        HungryMixie,
        EatSpecificTileObjective,
        StarTiles,
        ComboObjective,
        PlusOnePowerup,
        WildCardPowerup,
        DestroyPowerup,
        MoveCounter,
        LockedTile,
        HungryMixieNotEating,
        HowToSwipe2048,
        HowToMergeATile2048,
        HowTilesGrow2048
    }
    /// <summary>
    /// Set by ShowArrowAndPositionPopupBox. Down turns the arrow holder 180 degrees about z, and Up
    /// leaves it unrotated.
    /// </summary>
    public enum PointDirection
    {
        Up,
        Down
    }

    // Store asset path, even though how it is loaded through asset location of resources might change between editor and build
    public static string tutInfoAssetPath;
    public static string tutInfoRootFolder = "Assets/NA2048/Resources/LevelConfig/TutorialInfo/";

    /// <summary>
    /// Parent object made anew for each arrow showing, placed under the target's parent, with
    /// arrowObject moved inside it. When a tutorial finishes it is hidden and reparented under the
    /// UI camera's transform.
    /// </summary>
    private GameObject arrowHolder;
    public GameObject TutorialCompletePopup;
    public GameObject tutCompleteLabel;
    public GameObject tutCompleteCheckmark;
    public GameObject tutorialCounter;
    public GameObject TutorialUnderlay;
    public GameObject TutorialImageUnderlay;

    /// <summary>
    /// Anchor values the popup widget had before a manualSize resize. The next call to
    /// SetBoxSizeAndPosition writes them back while sizePreviouslyChanged is true.
    /// </summary>
    private float originalLeftAnchorRel;
    private float originalRightAnchorRel;
    private float originalTopAnchorRel;
    private float originalBottomAnchorRel;
    /// <summary>
    /// Gate for Update. True lets the head of tutorialQueueList be shown on the next frame. Showing
    /// it, or any intro or completion popup, sets the gate back to false.
    /// </summary>
    private bool queueEnabled;
    /// <summary>
    /// gameRootCamera turns arrow target positions into screen points. UIRootCamera's transform
    /// becomes the arrow holder's parent after a tutorial finishes.
    /// </summary>
    private Camera gameRootCamera;
    private Camera UIRootCamera;

    public GameObject TutPopupImageCheckBox;
    public GameObject TutPopupCheckBox;
    public GameObject arrowObject;
    /// <summary>
    /// Index into tutList of the tutorial on screen, or -1 when none is shown. CurrentTutorial
    /// reads through this index.
    /// </summary>
    public int currentTutIndex;
    public string tutorialSpritesAssetsPath;
    public bool gridHasTutorial;
    public bool hideMixieInBonusMode;
    private bool sizePreviouslyChanged;
    public bool disableRemoveTilePowerup;
    public bool disableWildcardTilePowerup;
    public bool disableBiggerTilesPowerup;
    public bool noObjPopup;
    public TutorialListHolder tutListHolder;
    public List<Tutorial> tutList;
    public GameObject TutorialPopupContainer;
    public GameObject TutorialPopupWithImage;
    public GameObject TutPopupImageObject;
    public GameObject TutPopupImageOverlayObject;
    public GameObject TutorialTextOnScreenTop;
    public GameObject TutorialTextOnScreenMiddle;
    public GameObject TutorialTextOnScreenTopOverlay;
    public GameObject TutorialTextOnScreenMiddleOverlay;
    public UILabel TutorialWithImageLabel;
    public UILabel TutorialLabel;
    public bool objectivesEnabled = true;
    /// <summary>
    /// Records finished with onlyCompleteIfLevelIsFinished. Their completion is saved only when
    /// SaveCompletedTutorials runs.
    /// </summary>
    public List<Tutorial> tutorialEndOfLevelCompleteList = new List<Tutorial>();
    public string tutorialText;
    /// <summary>
    /// Pending tutorials. The head stays in the list while it is on screen and is removed only when
    /// it finishes. Both AddTutorialToQueue and InsertTutorialToQueue keep at most one entry per
    /// type.
    /// </summary>
    private List<Tutorial> tutorialQueueList = new List<Tutorial>();
    private BoardLayoutManager blManager;
    /// <summary>
    /// Returns null when currentTutIndex is -1. Any value of 0 or more is used directly as an index
    /// into tutList.
    /// </summary>
    public Tutorial CurrentTutorial
    {
        get
        {
            Tutorial curTut = null;
            if (currentTutIndex >= 0)
            {
                curTut = tutList[currentTutIndex];
            }
            return curTut;
        }
    }

    public void InitTutList()
    {
        LoadTutorialList();
    }
    
    /// <summary>
    /// The queue starts closed and the index at -1 before the list loads, so Update shows nothing
    /// until a caller opens the queue. Cameras are found by name. UI references left unassigned in
    /// the inspector are looked up by object name.
    /// </summary>
    void Awake() {
		queueEnabled = false;
        currentTutIndex = -1;
        InitTutList();
        gameRootCamera = new Camera();
        // When several cameras share a name, the last one in Camera.allCameras wins.
        for (int i = 0; i < Camera.allCamerasCount; i++)
        {
            if (Camera.allCameras[i].name == "GameRoot")
            {
                gameRootCamera = Camera.allCameras[i];
            }
            if (Camera.allCameras[i].name == "Camera")
            {
                UIRootCamera = Camera.allCameras[i];
            }
        }
        // At some point we broke this for iPad, something with the camera entries in the scene. It's likely because of Multi-res. 
        // Rather than fix this, if it fails we will just grab the default main camera as a failsafe.
        if (gameRootCamera == null || UIRootCamera == null)
        {
            Debug.Log("Could not find GameRoot camera or possibly UIRoot camera");
            gameRootCamera = Camera.main;
            // gameRootCamera is replaced by Camera.main whenever either camera is missing.
            // UIRootCamera keeps the camera it found if it found one.
            if (UIRootCamera == null)
            {
                UIRootCamera = Camera.main;
            }
        }
		// Other code reaches this manager through Utils.tutorialManager.
		Utils.tutorialManager = this;
        
        if(TutorialPopupContainer == null)
        {
            TutorialPopupContainer = GameObject.Find("TutorialPopup");
        }
        if(TutorialPopupWithImage == null)
        {
            TutorialPopupWithImage = GameObject.Find("TutorialPopup_WithImage");
        }
        if(TutorialTextOnScreenTop == null)
        {
            TutorialTextOnScreenTop = GameObject.Find("TutorialTextOnScreenTop");
        }
        if (TutorialTextOnScreenMiddle == null)
        {
            TutorialTextOnScreenMiddle = GameObject.Find("TutorialTextOnScreenMiddle");
        }
        if(TutorialTextOnScreenTopOverlay == null)
        {
            TutorialTextOnScreenTopOverlay = GameObject.Find("TutorialTextOnScreenTopOverlay");
        }
        if(TutorialTextOnScreenMiddleOverlay == null)
        {
            TutorialTextOnScreenMiddleOverlay = GameObject.Find("TutorialTextOnScreenMiddleOverlay");
        }
        if(TutorialWithImageLabel == null)
        {
            // Searches the children of TutorialPopupWithImage, so that object must already be
            // assigned or found by the lookups above.
            TutorialWithImageLabel = TutorialPopupWithImage.GetComponentInChildren<UILabel>();
        }
        if(TutPopupImageObject == null)
        {
            TutPopupImageObject = GameObject.Find("TutImage");
        }
        tutorialSpritesAssetsPath = "UI/Tutorial Sprites/";

        // Board layout data is read only outside the scene named Level_Selection. noObjPopup comes
        // from the first layout in the list, not the current one.
        if (Application.loadedLevelName != "Level_Selection")
        {
            blManager = Utils.gameManager.BoardLayoutManager;
            TutorialLabel.text = blManager.CurrentBoardLayout.gridIntroText;
            noObjPopup = blManager.theBoardLayoutList[0].noObjPopup;
        }
    }

	/// <summary>
	/// Shows the head of the queue once and then closes the gate. The head stays in the list until
	/// it finishes, so without that reset it would be shown again on every frame.
	/// </summary>
	void Update () {
        if (queueEnabled && tutorialQueueList.Count > 0)
        {
            if (tutorialQueueList[0] != null)
            {
                tutorialQueueList[0].isStartingTutorial = true;
                tutorialQueueList[0].isActive = true;
                ExecuteTutorialPopup(tutorialQueueList[0]);
                queueEnabled = false;
            }
        }
	}
    /// <summary>
    /// When the current board layout has an intro popup, it shows that text and keeps the queue
    /// closed. Acknowledging the popup with no current tutorial calls TutorialFinished, and its
    /// coroutine, seeing a null CurrentTutorial, opens the queue. With no intro popup the queue
    /// opens at once.
    /// </summary>
    public void CheckForAdditionalIntroPopup()
    {
        if (blManager.CurrentBoardLayout.gridHasIntroPopup)
        { 
            TutorialLabel.text = blManager.CurrentBoardLayout.gridIntroText;
            queueEnabled = false;
            Utils.swipeManager.DisableInputFromPopup();
            ToggleTween TTComp = TutorialPopupContainer.GetComponent<ToggleTween>();
            if (TTComp != null)
            {
                TTComp.PlayFowardTweenGroup();
            }
        }
        else
        {
            queueEnabled = true;
        }
    }

    /// <summary>
    /// Like CheckForAdditionalIntroPopup, but it also refreshes noObjPopup from the current layout
    /// and activates the popup container. When the layout has no intro popup, queueEnabled is left
    /// unchanged.
    /// </summary>
    public void CheckForAdditionalPopupOnGridTransition()
    {
        if(blManager.CurrentBoardLayout.gridHasIntroPopup)
        {
            TutorialLabel.text = blManager.CurrentBoardLayout.gridIntroText;
            noObjPopup = blManager.CurrentBoardLayout.noObjPopup;
            queueEnabled = false;
            TutorialPopupContainer.SetActiveRecursively(true);
            Utils.swipeManager.DisableInputFromPopup();
            ToggleTween TTComp = TutorialPopupContainer.GetComponent<ToggleTween>();
            if (TTComp != null)
            {
                TTComp.PlayFowardTweenGroup();
            }
        }
    }

    /// <summary>
    /// Refreshes noObjPopup from the current layout and returns its opposite. True means an
    /// objectives popup is wanted.
    /// </summary>
    public bool CheckIfObjPopup()
    {
        noObjPopup = blManager.CurrentBoardLayout.noObjPopup;
        if(!noObjPopup)
        {
            return true;
        }
        return false;
    }
	
    /// <summary>
    /// Queues the first record of this type that is not completed or has alwaysPlay set, and marks
    /// it isStartingTutorial. AddTutorialToQueue drops it if a tutorial of the same type is already
    /// queued.
    /// </summary>
    public void TriggerTutorial(TutorialManager.TutorialType typeOfTutorial)
    {
        for (int i = 0; i < tutList.Count; i++)
        {
            if (tutList[i].tutorialType == typeOfTutorial)
            {
                if (!tutList[i].completed || tutList[i].alwaysPlay)
                {
                    tutList[i].isStartingTutorial = true;
                    AddTutorialToQueue(tutList[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Like the one-argument overload, but it turns the arrow on, stores the object to point at,
    /// and leaves isStartingTutorial unchanged. A log line is written for each matching record that
    /// is completed and does not have alwaysPlay.
    /// </summary>
    public void TriggerTutorial(TutorialManager.TutorialType typeOfTutorial, GameObject objectToPointAt)
    {
        for (int i = 0; i < tutList.Count; i++)
        {
            if (tutList[i].tutorialType == typeOfTutorial)
            {
                if (!tutList[i].completed || tutList[i].alwaysPlay)
                {
                    tutList[i].includeArrow = true;
                    tutList[i].objectToPointAt = objectToPointAt;
                    AddTutorialToQueue(tutList[i]);
                    break;
                }
                else
                {
                    Debug.Log(string.Format("Tutorial: {0} was already completed so not added to queue list.", typeOfTutorial));
                }
            }
        }
    }
    
    /// <summary>
    /// The shown count is clamped to the goal. For example, current 5 and goal 3 show "name 3/3",
    /// and a current value of -1 shows 0.
    /// </summary>
    private void UpdateTutorialCounterLabel(string triggerName, int triggerCurrentNumber, int triggerGoalNubmer)
    {
        UILabel labelHolder = tutorialCounter.GetComponent<UILabel>();
        triggerCurrentNumber = Mathf.Clamp(triggerCurrentNumber, 0, triggerGoalNubmer);
        labelHolder.text = string.Format("{0} {1}/{2}", triggerName, triggerCurrentNumber, triggerGoalNubmer);
    }
    
	
	/// <summary>
	/// Multi-trigger tutorials start their counter and wait for TutorialDoneFromScript. Checkmark
	/// tutorials end here, and others hold the queue until a script trigger. With no current
	/// tutorial (an intro popup), the popup is treated as finished and the queue is released.
	/// </summary>
	public void TutorialPopupAcknowledged ()
    {
        if (currentTutIndex != -1)
        { 
            // Setting multiTriggerStarted lets later TutorialDoneFromScript calls count toward the
            // goal instead of only starting the counter.
            if (CurrentTutorial.multiTriggerTutorial)
            {
                queueEnabled = false;
                UpdateTutorialCounterLabel(CurrentTutorial.multiTriggerString, CurrentTutorial.multiTriggerCurrentNumber, CurrentTutorial.multiTriggerGoalNumber);
                tutorialCounter.SetActive(true);
                tutorialCounter.GetComponent<ToggleTween>().PlayFowardTweenGroup();
                CurrentTutorial.multiTriggerStarted = true;
            }
            else if (CurrentTutorial.tutorialDestroyCondition == TutorialDestroyCondition.Checkmark)
            {
                TutorialFinished();
            }
            else
            {
                queueEnabled = false;
            }
        }
        else
        {
            TutorialFinished();
        }
    }

    /// <summary>
    /// Input is disabled right away, but the completion work runs in the coroutine after the
    /// tutorial's delay. Callers therefore see currentTutIndex and the queue change only later.
    /// </summary>
    public void TutorialFinished ()
    {
        Utils.swipeManager.DisableInputFromPopup();
        StartCoroutine(TutorialFinishedWait());
    }

    /// <summary>
    /// With a current tutorial it clears the LevelComplete pause, waits, then marks the tutorial
    /// completed, saves or defers that, and removes it from the queue. Next it queues any
    /// transition tutorial at the head. Finally it starts a grid transition, or resets the index
    /// and opens the queue. With no current tutorial it only opens the queue.
    /// </summary>
    public IEnumerator TutorialFinishedWait()
    {
        if(CurrentTutorial != null)
        {
            // A pause (LevelComplete) ends first: the delay runs on scaled time, which stands still
            // while paused.
            FinishTutorialSpecificConditions(CurrentTutorial);
            yield return new WaitForSeconds(CurrentTutorial.tutorialFinishedDelayTime);
            // The index is checked again after the wait, since other code may have reset it to -1
            // while the coroutine was paused.
            if (currentTutIndex != -1)
            {
                if (CurrentTutorial.includeArrow)
                {
                    arrowObject.SetActive(false);
                    if (arrowHolder != null)
                    {
                        arrowHolder.SetActive(false);
                        arrowHolder.transform.parent = UIRootCamera.transform;
                    }
                }


                // completed is set even for alwaysPlay records. TriggerTutorial still queues those
                // again because it tests alwaysPlay as well.
                CurrentTutorial.completed = true;
                CurrentTutorial.isActive = false;
                // alwaysPlay records are never saved. The rest are saved now, or held in
                // tutorialEndOfLevelCompleteList when onlyCompleteIfLevelIsFinished is set.
                if (!CurrentTutorial.alwaysPlay)
                {
                    if (CurrentTutorial.onlyCompleteIfLevelIsFinished)
                    {
                        tutorialEndOfLevelCompleteList.Add(CurrentTutorial);
                    }
                    else
                    {
                        SaveManager.Instance.TutorialCompleted(CurrentTutorial.tutorialType);
                    }
                }
                tutorialQueueList.Remove(CurrentTutorial);
                if (CurrentTutorial.multiTriggerTutorial)
                {
                    tutorialCounter.GetComponent<ToggleTween>().PlayReverseTweenGroup();
                }
                if (CurrentTutorial.useTransitionTutorial)
                {
                    // A new Tutorial of the transition type is made, then replaced by the tutList
                    // record of that type if one exists, with the last match winning. The queued
                    // object is therefore normally the shared record, so its state is kept.
                    Tutorial transTutorial = new Tutorial(CurrentTutorial.transitionTutorial);
                    for (int i = 0; i < tutList.Count; i++)
                    {
                        if (tutList[i].tutorialType == transTutorial.tutorialType)
                        {
                            transTutorial = tutList[i];
                        }
                    }

                    // The transition tutorial inherits deferred saving, so its completion is also
                    // held until the level is finished.
                    if (CurrentTutorial.onlyCompleteIfLevelIsFinished)
                    {
                        transTutorial.onlyCompleteIfLevelIsFinished = true;
                    }
                    // Insertion at index 0 shows the transition tutorial before anything queued
                    // earlier. Any queued entry of the same type is removed first.
                    InsertTutorialToQueue(transTutorial, 0);
                }
                // In this branch currentTutIndex stays set and the queue stays closed. The
                // between-grid coroutines below read CurrentTutorial, and NextGridWait is what
                // later resets the index and opens the queue.
                if(CurrentTutorial.gridTransitionOnComplete)
                {
                    Utils.gameManager.gridAnimator.InitiateGridTransitionAnimation();
                }
                else
                {
                    currentTutIndex = -1;
                    queueEnabled = true;
                }
            }
            else
            {
                queueEnabled = true;
            }
        }
        else
        {
            queueEnabled = true;
        }

    }

    public void InitBetweenGridAction()
    {
        StartCoroutine(InitBetweenGridWait());
    }

    /// <summary>
    /// For a tutorial with lvlCompleteOnFinish, the achievement is reported before the layout's
    /// waitTimeUntilNextGrid delay. Box-less tutorials with a completion popup then show its text
    /// in the middle and return without calling NextGridAction. All others go straight on to
    /// NextGridAction.
    /// </summary>
    public IEnumerator InitBetweenGridWait()
    {
        if(CurrentTutorial.lvlCompleteOnFinish)
        {
            AchievementManager.TutorialCompleted();

        }
        yield return new WaitForSeconds(blManager.CurrentBoardLayout.waitTimeUntilNextGrid);
        if (CurrentTutorial.useTutorialCompletePopup)
        {
            if (CurrentTutorial.tutorialPopupType == TutorialPopupType.NoBoxTextOnly || CurrentTutorial.tutorialPopupType == TutorialPopupType.NoBoxTextOnlyWithArrow)
            {
                ShowNonBoxTutorialText(CurrentTutorial.tutCompletePopupText, TutorialTextOnScreenMiddle, TutorialTextOnScreenMiddleOverlay);
                yield break;
            }
        }
        NextGridAction();
    }

    public void NextGridAction()
    {
        StartCoroutine(NextGridWait());
    }
    /// <summary>
    /// Hides the middle completion text and waits once more for box-less tutorials. Then it either
    /// ends the tutorial level or moves to a new grid.
    /// </summary>
    public IEnumerator NextGridWait()
    {
        if (CurrentTutorial.useTutorialCompletePopup)
        {
            if (CurrentTutorial.tutorialPopupType == TutorialPopupType.NoBoxTextOnly || CurrentTutorial.tutorialPopupType == TutorialPopupType.NoBoxTextOnlyWithArrow)
            {
                HideNonBoxTutorialText(TutorialTextOnScreenMiddle, TutorialTextOnScreenMiddleOverlay);
                yield return new WaitForSeconds(blManager.CurrentBoardLayout.waitTimeUntilNextGrid);
            }
        }
        // On level completion it reports analytics, waits one second, and loads the scene name
        // cached in SaveManager, clearing the cache first. The tutorial status below is saved
        // whether or not a scene name was found, because nothing stops this call after the load
        // request.
        if (CurrentTutorial.lvlCompleteOnFinish)
        {
            AnalyticsManager.EndTutorial();
            AnalyticsManager.EndTutorial((int)Utils.gameManager.timeUsed);

            yield return new WaitForSeconds(1f);
            string sceneToLoad = SaveManager.Instance.GetLevelToLoadFromCache();
            if(!string.IsNullOrEmpty(sceneToLoad))
            {
                SaveManager.Instance.ClearLevelToLoadCache();
                Application.LoadLevel(sceneToLoad);
            }
            else
            {
                Debug.Log("Level not able to be loaded from scene string cache");
            }
            // In 2048 mode one shared status is saved. Otherwise the status is keyed by the loaded
            // level name.
            if (Utils.gameManager.Mode2048)
            {
                SaveManager.Instance.SetTutorialStatusDone2048();
            }
            else
            {
                SaveManager.Instance.SetTutorialLevelStatus(Application.loadedLevelName, true);
            }
        }
        else
        {
            // The index reset and the open queue let queued tutorials appear on the new grid.
            currentTutIndex = -1;
            queueEnabled = true;
            Utils.gameManager.gridAnimator.CreateNewGrid();
        }

    }

    /// <summary>
    /// Called by game code when a tutorial's action has happened. It looks up the tutList record of
    /// the type and acts only if that record is active. Multi-trigger tutorials count toward their
    /// goal, and single-trigger tutorials close, optionally showing a completion popup.
    /// </summary>
    public void TutorialDoneFromScript(TutorialManager.TutorialType tutorialType)
    {
        // OnPress is sent to the top overlay so the box-less top text reacts as if pressed.
        // SendMessage here does not fail when no receiver exists.
        TutorialTextOnScreenTopOverlay.gameObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        Tutorial newlyCompletedTutorial = new Tutorial(tutorialType);
        if (!newlyCompletedTutorial.completed)
        {
            for (int i = 0; i < tutList.Count; i++)
            {
                if (tutList[i].tutorialType == tutorialType)
                {
                    newlyCompletedTutorial = tutList[i];
                    break;
                }
            }

            if (newlyCompletedTutorial.isActive)
            {
                // The counter increases by one per call once started. For example, with goal 3 and
                // a count of 2, this call makes it 3, and 3 >= 3 completes the tutorial.
                if (newlyCompletedTutorial.multiTriggerTutorial && newlyCompletedTutorial.multiTriggerStarted)
                {
                    newlyCompletedTutorial.multiTriggerCurrentNumber += 1;
                    UpdateTutorialCounterLabel(CurrentTutorial.multiTriggerString, CurrentTutorial.multiTriggerCurrentNumber, CurrentTutorial.multiTriggerGoalNumber);
                    if (newlyCompletedTutorial.multiTriggerCurrentNumber >= newlyCompletedTutorial.multiTriggerGoalNumber)
                    {
                        // Boxed tutorials with a completion popup show the checkmark popup and
                        // keep the queue closed until it is acknowledged. Box-less ones, or ones
                        // without that popup, finish at once.
                        if (newlyCompletedTutorial.useTutorialCompletePopup && CurrentTutorial.tutorialPopupType != TutorialPopupType.NoBoxTextOnly && CurrentTutorial.tutorialPopupType != TutorialPopupType.NoBoxTextOnlyWithArrow)
                        {
                            tutCompleteLabel.GetComponent<UILabel>().text = newlyCompletedTutorial.tutCompletePopupText;
                            tutCompleteLabel.GetComponent<UILabel>().bottomAnchor.relative = 0.45f;
                            tutCompleteLabel.GetComponent<UILabel>().topAnchor.relative = 0.9f;
                            tutCompleteCheckmark.SetActive(true);
                            Utils.swipeManager.DisableInputFromPopup();
                            TutorialCompletePopup.SetActiveRecursively(true);
                            TutorialCompletePopup.GetComponent<ToggleTween>().PlayFowardTweenGroup();
                            queueEnabled = false;
                        }
                        else
                        {
                            Debug.Log("TutorialDone trigged from TutorialDoneFromScript");
                            TutorialFinished();
                        }
                    }
                }
                else if (newlyCompletedTutorial.multiTriggerTutorial && !newlyCompletedTutorial.multiTriggerStarted)
                {
                    // For box-less tutorials the first trigger both hides the top text and counts
                    // as 1, then shows the counter. Boxed tutorials in this state are left as they
                    // are until their popup is acknowledged.
                    if (CurrentTutorial.tutorialPopupType == TutorialPopupType.NoBoxTextOnly || CurrentTutorial.tutorialPopupType == TutorialPopupType.NoBoxTextOnlyWithArrow)
                    {
                        queueEnabled = false;
                        HideNonBoxTutorialText(TutorialTextOnScreenTop, TutorialTextOnScreenTopOverlay);
                        newlyCompletedTutorial.multiTriggerCurrentNumber += 1;
                        UpdateTutorialCounterLabel(CurrentTutorial.multiTriggerString, CurrentTutorial.multiTriggerCurrentNumber, CurrentTutorial.multiTriggerGoalNumber);
                        tutorialCounter.SetActive(true);
                        tutorialCounter.GetComponent<ToggleTween>().PlayFowardTweenGroup();
                        CurrentTutorial.multiTriggerStarted = true;
                    }
                }
                else if (!newlyCompletedTutorial.multiTriggerTutorial)
                {
                    // The popup this tutorial used is closed by reversing its tween, and the arrow
                    // is hidden.
                    if (newlyCompletedTutorial.includeImage)
                    {
                        TutorialPopupWithImage.GetComponent<ToggleTween>().PlayReverseTweenGroup();
                    }
                    else
                    {
                        TutorialPopupContainer.GetComponent<ToggleTween>().PlayReverseTweenGroup();
                    }
                    if (newlyCompletedTutorial.includeArrow)
                    {
                        arrowObject.SetActive(false);
                    }
                    // A starting tutorial with a completion popup reuses the text popup with the
                    // completion text and a checkbox, holding the queue.
                    if (newlyCompletedTutorial.isStartingTutorial && newlyCompletedTutorial.useTutorialCompletePopup)
                    {
                        TutorialLabel.text = newlyCompletedTutorial.tutCompletePopupText;
                        Utils.swipeManager.DisableInputFromPopup();
                        ToggleTween TTComp = TutorialPopupContainer.GetComponent<ToggleTween>();
                        if (TTComp != null)
                        {
                            TTComp.PlayFowardTweenGroup();
                        }

                        TutPopupCheckBox.SetActive(true);
                        queueEnabled = false;
                    }
                    else
                    {
                        // This path saves completion straight through SaveManager and removes the
                        // tutorial from the queue. It skips the finish delay, the transition
                        // tutorial and the grid-transition handling of TutorialFinishedWait.
                        newlyCompletedTutorial.completed = true;
                        newlyCompletedTutorial.isActive = false;
                        SaveManager.Instance.TutorialCompleted(newlyCompletedTutorial.tutorialType);
                        tutorialQueueList.Remove(CurrentTutorial);
                        currentTutIndex = -1;
                        queueEnabled = true;
                    }
                }

            }
        }
     }

    /// <summary>
    /// Appends at the end unless a tutorial of the same type is already queued. For example,
    /// queuing HowToSwipe twice leaves one HowToSwipe entry.
    /// </summary>
    private void AddTutorialToQueue(Tutorial tutorial)
    {
        bool alreadyAdded = false;
        for (int i = 0; i < tutorialQueueList.Count; i++)
        {
            if (tutorialQueueList[i].tutorialType == tutorial.tutorialType)
            {
                alreadyAdded = true;
                break;
            }
        }
        if (!alreadyAdded)
        {
            tutorialQueueList.Add(tutorial);
        }
    }
    /// <summary>
    /// Removes every queued entry of the same type, then inserts at the index. index must not
    /// exceed the count left after the removals.
    /// </summary>
    private void InsertTutorialToQueue(Tutorial tutorial, int index)
    {
        for (int i = 0; i < tutorialQueueList.Count; i++)
        {
            // The while loop repeats at the same i because RemoveAt shifts the next entry into
            // that slot, so back-to-back duplicates are all removed.
            while (i < tutorialQueueList.Count && tutorialQueueList[i].tutorialType == tutorial.tutorialType)
            {
                tutorialQueueList.RemoveAt(i);
            }
        }
        tutorialQueueList.Insert(index, tutorial);
    }
    /// <summary>
    /// Points currentTutIndex at the tutList record of this type, with the last match winning. It
    /// then applies the tutorial's objective and unlock settings, places any arrow, and shows
    /// either the box or the on-screen text. Start conditions come last.
    /// </summary>
    private void ExecuteTutorialPopup(Tutorial tutorialToDisplay)
    {
        // Index of the tutorial in the list
        for (int i = 0; i < tutList.Count; i++)
        {
            if (tutList[i].tutorialType == tutorialToDisplay.tutorialType)
            {
                currentTutIndex = i;
            }
        }
        if(tutorialToDisplay.disableObjectives)
        {
            objectivesEnabled = false;
        }
        else
        {
            objectivesEnabled = true;
        }
        // A counter already at or past its goal is reset so a replay starts from zero. For
        // example, 3 of 3 becomes 0 of 3.
        if (tutorialToDisplay.multiTriggerCurrentNumber >= tutorialToDisplay.multiTriggerGoalNumber)
        {
            tutorialToDisplay.multiTriggerCurrentNumber = 0;
        }
        // Each flag unlocks its power-up in SaveManager and sets it up in GameManager for this
        // tutorial.
        if (tutorialToDisplay.enableBiggerTilesPowerUp)
        {
            SaveManager.Instance.EnablePowerUp(GameManager.PowerUpType.BiggerTiles);
            Utils.gameManager.InitializePowerUpsForTutorials(GameManager.PowerUpType.BiggerTiles);
        }
        if (tutorialToDisplay.enableRemoveTilePowerUp)
        {
            SaveManager.Instance.EnablePowerUp(GameManager.PowerUpType.DestroyTiles);
            Utils.gameManager.InitializePowerUpsForTutorials(GameManager.PowerUpType.DestroyTiles);
        }
        if (tutorialToDisplay.enableWildcardPowerUp)
        {
            SaveManager.Instance.EnablePowerUp(GameManager.PowerUpType.Wildcard);
            Utils.gameManager.InitializePowerUpsForTutorials(GameManager.PowerUpType.Wildcard);
        }
        if(tutorialToDisplay.enableHungryMixieInBonusMode)
        {
            SaveManager.Instance.EnableMixie(GameManager.MixiePieces.Hungry);
        }
        // The arrow is placed before the popup opens. For arrow tutorials without manualPosition,
        // this also writes relativePositionOfBox.
        ShowArrowAndPositionPopupBox(tutorialToDisplay);
        if (CurrentTutorial.tutorialPopupType != TutorialPopupType.NoBoxTextOnly && CurrentTutorial.tutorialPopupType != TutorialPopupType.NoBoxTextOnlyWithArrow)
        {
            SetBoxSizeAndPosition(tutorialToDisplay);
            if (tutorialToDisplay.includeImage)
            {
                SetInternalsOfImagePopupAndStart(tutorialToDisplay);
            }
            else
            {
                SetInternalsOfNonImagePopupAndStart(tutorialToDisplay);
            }
        }
        else
        {
            ShowNonBoxTutorialText(tutorialToDisplay.textInPopup, TutorialTextOnScreenTop, TutorialTextOnScreenTopOverlay);
        }
        StartTutorialSpecificConditions(tutorialToDisplay);
    }

    /// <summary>
    /// Marks the text container's TutorialTextState as activated so HideNonBoxTutorialText reverses
    /// the tween only once. The overlay is shown and input disabled even when the container has no
    /// UILabel.
    /// </summary>
    private void ShowNonBoxTutorialText(string tutorialText, GameObject tutorialTextContainer, GameObject tutorialTextOverlay)
    {
        TutorialTextState tutState = tutorialTextContainer.GetComponent<TutorialTextState>();
        if(tutState != null)
        {
            tutState.activated = true;
        }
        tutorialTextOverlay.SetActive(true);
        Utils.swipeManager.DisableInputFromPopup();
        UILabel midTutText = tutorialTextContainer.GetComponent<UILabel>();
        if(midTutText != null)
        {
            midTutText.text = tutorialText;
            ToggleTween TTComp = tutorialTextContainer.GetComponent<ToggleTween>();
            if (TTComp != null)
            {
                TTComp.PlayFowardTweenGroup();
            }
        }
    }
    
    /// <summary>
    /// Plays the reverse tween only for text marked activated and carrying a ToggleTween, then
    /// clears the mark. Repeated calls do nothing after the first.
    /// </summary>
    private void HideNonBoxTutorialText(GameObject tutorialText, GameObject tutorialTextOverlay)
    {
        TutorialTextState tutState = tutorialText.GetComponent<TutorialTextState>();
        if(tutState != null)
        {
            if(tutState.activated)
            {
                ToggleTween TTComp = tutorialText.GetComponent<ToggleTween>();
                if (TTComp != null)
                {
                    TTComp.PlayReverseTweenGroup();
                    tutState.activated = false;
                }
            }
        }
        else
        {
            Debug.Log("Oh man.... the state wasn't saved of the TutorialTextOnScreen.");
        }
       
    }

    // When a specific tut is started, pull a condition.
    private void StartTutorialSpecificConditions(Tutorial tutorialToDisplay)
    {
        // LevelComplete is the only type with a start condition. Every other type passes through
        // unchanged.
        switch (tutorialToDisplay.tutorialType)
        {
            case TutorialType.LevelComplete:
                Utils.gameManager.paused = true;
                // Time.timeScale 0 freezes scaled time. FinishTutorialSpecificConditions sets the
                // scale back to 1 before the finish delay, which runs on scaled time.
                Time.timeScale = 0f;
                break;
        }
    }

    // When a specific tut is done, pull a condition.
    private void FinishTutorialSpecificConditions(Tutorial tutorialToDisplay)
    {
        // Undoes the LevelComplete pause and time freeze set by StartTutorialSpecificConditions.
        switch (tutorialToDisplay.tutorialType)
        {
            case TutorialType.LevelComplete:
                Utils.gameManager.paused = false;
                Time.timeScale = 1f;
                break;
        }
    }


    /// <summary>
    /// For arrow tutorials it resolves the target, optionally fades it in, and places the arrow
    /// above or below it. It then picks a box position away from the arrow unless the tutorial sets
    /// one by hand.
    /// </summary>
    private void ShowArrowAndPositionPopupBox(Tutorial tutorialToDisplay)
    {
        if (tutorialToDisplay.includeArrow)
        {
            // The target is looked up by object name only for in-scene targets with an ID other
            // than "none". Otherwise the object stored by the TriggerTutorial overload is used.
            if (tutorialToDisplay.objectToPointAtUniqueID != "none" && tutorialToDisplay.inSceneObject)
            {
                tutorialToDisplay.objectToPointAt = GameObject.Find(tutorialToDisplay.objectToPointAtUniqueID);
            }
            if (tutorialToDisplay.alphaTweenInObject)
            {
                // Fading in needs both a ToggleTween and a TweenAlpha on the target. If either is
                // missing, only a log line is written.
                if (tutorialToDisplay.objectToPointAt.GetComponent<ToggleTween>() == null || tutorialToDisplay.objectToPointAt.GetComponent<TweenAlpha>() == null)
                {
                    Debug.Log("Tried to alpha tween something in tutorial, but there was either no ToggleTween or no TweenAlpha script attached to the object.");
                }
                else
                {
                    tutorialToDisplay.objectToPointAt.GetComponent<ToggleTween>().PlayFowardTweenGroup();
                }
            }
            Vector2 arrowOffset;
            arrowOffset = new Vector2();
            // Calculate the world height of the image
            float arrowWorldHeight = arrowObject.renderer.bounds.size.y;
            // Convert to Screen height
            float arrowScreenHeight = arrowWorldHeight * Screen.height;
            // If the target's screen y is below the screen top minus the arrow height, the arrow
            // goes above it pointing down; otherwise it goes below pointing up. For example,
            // Screen.height 1920 and an arrow world height of 0.1 give 192, so any target below y
            // 1728 gets a down arrow.
            if (gameRootCamera.WorldToScreenPoint(tutorialToDisplay.objectToPointAt.transform.TransformPoint(Vector3.zero)).y < Screen.height - arrowScreenHeight)
            {
                tutorialToDisplay.arrowPointDirection = PointDirection.Down;
                arrowOffset = new Vector2(0, arrowWorldHeight);
            }
            else
            {
                tutorialToDisplay.arrowPointDirection = PointDirection.Up;
                arrowOffset = new Vector2(0, -arrowWorldHeight);
            }

            // A new holder is made on every arrow showing and placed under the target's parent, so
            // the arrow moves with that parent; the previous holder is destroyed once the arrow has
            // left it. Its world position is set after parenting, so the offset is in world units.
            GameObject previousArrowHolder = arrowHolder;
            arrowHolder = new GameObject();
            arrowHolder.name = "Arrow Holder";
            arrowHolder.transform.SetParent(tutorialToDisplay.objectToPointAt.transform.parent, false);

            arrowHolder.transform.position = tutorialToDisplay.objectToPointAt.transform.position + new Vector3(arrowOffset.x, arrowOffset.y);
            arrowObject.transform.SetParent(arrowHolder.transform, false);
            if (previousArrowHolder != null)
            {
                Destroy(previousArrowHolder);
            }
            // The rotation is set on the holder, so the arrow inside it turns with it.
            if (tutorialToDisplay.arrowPointDirection == PointDirection.Down)
            {
                arrowHolder.transform.eulerAngles = new Vector3(0, 0, 180);
            }
            else
            {
                arrowHolder.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            arrowObject.SetActive(true);
            // An arrow in the upper half of the screen puts the box centred at y 0.25. An arrow in
            // the lower half puts it at y 0.75, with x centred at 0.5 either way.
            if (!tutorialToDisplay.manualPosition)
            {
                if (gameRootCamera.WorldToScreenPoint(arrowHolder.transform.position).y >= Screen.height / 2f)
                {
                    tutorialToDisplay.relativePositionOfBox.x = 0.5f;
                    tutorialToDisplay.relativePositionOfBox.y = 0.25f;
                }
                else
                {
                    tutorialToDisplay.relativePositionOfBox.x = 0.5f;
                    tutorialToDisplay.relativePositionOfBox.y = 0.75f;
                }
            }
        }
    }

    /// <summary>
    /// Picks the image or text popup widget by includeImage. It first restores anchors left from an
    /// earlier manual resize, then, for manualSize tutorials, saves the current anchors and resizes
    /// the widget to relativeScreenSizeOfBox.
    /// </summary>
    private void SetBoxSizeAndPosition(Tutorial tutorialToDisplay)
    {
        UIWidget currentTutorialWidget;
        if (tutorialToDisplay.includeImage)
        {
            currentTutorialWidget = TutorialPopupWithImage.GetComponent<UIWidget>();
        }
        else
        {
            currentTutorialWidget = TutorialPopupContainer.GetComponent<UIWidget>();
        }

        if (sizePreviouslyChanged)
        {
            currentTutorialWidget.bottomAnchor.relative = originalBottomAnchorRel;
            currentTutorialWidget.topAnchor.relative = originalTopAnchorRel;
            currentTutorialWidget.leftAnchor.relative = originalLeftAnchorRel;
            currentTutorialWidget.rightAnchor.relative = originalRightAnchorRel;
            sizePreviouslyChanged = false;
        }

        // Set anchors for tutPopupContainer based on its relative to screen positions
        if (tutorialToDisplay.manualSize)
        {
            originalBottomAnchorRel = currentTutorialWidget.bottomAnchor.relative;
            originalTopAnchorRel = currentTutorialWidget.topAnchor.relative;
            originalLeftAnchorRel = currentTutorialWidget.leftAnchor.relative;
            originalRightAnchorRel = currentTutorialWidget.rightAnchor.relative;
            NGUITools.SetRelativeSize(currentTutorialWidget, tutorialToDisplay.relativeScreenSizeOfBox);
            sizePreviouslyChanged = true;
        }
    }

    private void SetInternalsOfNonImagePopupAndStart(Tutorial tutorialToDisplay)
    {
        TutorialLabel.text = tutorialToDisplay.textInPopup;
        // With a checkmark the label spans 0.45 to 0.9 of the box height, leaving the lower part
        // for the checkbox. Without one it fills 0.05 to 0.95.
        if (tutorialToDisplay.tutorialDestroyCondition == TutorialDestroyCondition.Checkmark)
        {
            TutPopupCheckBox.SetActive(true);
            TutorialLabel.bottomAnchor.relative = 0.45f;
            TutorialLabel.topAnchor.relative = 0.9f;
        }
        else
        {
            TutPopupCheckBox.SetActive(false);
            TutorialLabel.bottomAnchor.relative = 0.05f;
            TutorialLabel.topAnchor.relative = 0.95f;
        }
        // Input is disabled before the popup is activated and tweened in.
        Utils.swipeManager.DisableInputFromPopup();
        TutorialPopupContainer.SetActiveRecursively(true);
        ToggleTween TTComp = TutorialPopupContainer.GetComponent<ToggleTween>();
        if (TTComp != null)
        {
            TTComp.PlayFowardTweenGroup();
        }
    }
    private void SetInternalsOfImagePopupAndStart(Tutorial tutorialToDisplay)
    {
        // With a checkmark the image spans 0.3 to 0.6 in height and 0.375 to 0.625 in width, which
        // is a quarter of the width. Without one it spans 0.1 to 0.6 and 0.275 to 0.725, which is
        // 45 percent of the width.
        if (tutorialToDisplay.tutorialDestroyCondition == TutorialDestroyCondition.Checkmark)
        {
            TutPopupImageCheckBox.SetActive(true);
            UIWidget imageWidget = TutPopupImageObject.GetComponent<UIWidget>();
            imageWidget.bottomAnchor.relative = 0.3f;
            imageWidget.topAnchor.relative = 0.6f;
            imageWidget.leftAnchor.relative = 0.375f;
            imageWidget.rightAnchor.relative = 0.625f;
        }
        else
        {
            TutPopupImageCheckBox.SetActive(false);
            UIWidget imageWidget = TutPopupImageObject.GetComponent<UIWidget>();
            imageWidget.bottomAnchor.relative = 0.1f;
            imageWidget.topAnchor.relative = 0.6f;
            imageWidget.leftAnchor.relative = 0.275f;
            imageWidget.rightAnchor.relative = 0.725f;
        }
        TutPopupImageObject.GetComponent<UI2DSprite>().sprite2D = tutorialToDisplay.imageToInclude;
        // MarkAsChanged makes NGUI redraw the sprite after the swap.
        TutPopupImageObject.GetComponent<UI2DSprite>().MarkAsChanged();
        TutorialWithImageLabel.text = tutorialToDisplay.textInPopup;
        if (tutorialToDisplay.includeImageOverlay)
        {
            TutPopupImageOverlayObject.GetComponent<UI2DSprite>().sprite2D = tutorialToDisplay.imageOverlayToInclude;
            // The overlay plays the tween group the tutorial names, set just before playing.
            TutPopupImageOverlayObject.GetComponent<ToggleTween>().ForwardTweenGroup = tutorialToDisplay.forwardTweenGroup;
            TutPopupImageOverlayObject.GetComponent<ToggleTween>().PlayFowardTweenGroup();
        }
        TutorialPopupWithImage.SetActiveRecursively(true);
        Utils.swipeManager.DisableInputFromPopup();
        ToggleTween TTComp = TutorialPopupWithImage.GetComponent<ToggleTween>();
        if (TTComp != null)
        {
            TTComp.PlayFowardTweenGroup();
        }
    }

    /// <summary>
    /// Load a tutorial list assest. 
    /// </summary>
    private void LoadTutorialList()
    {
        // The path is relative to a Resources folder and has no file extension, as Resources.Load
        // expects.
        tutInfoAssetPath = "LevelConfig/TutorialInfo/TutorialBaseAsset";
        try
        {
            // Resources.Load returns null when no asset matches, which is logged. On success the
            // asset's list is normalised in place and then used directly as tutList, so runtime
            // changes to records alter that loaded list object.
            tutListHolder = (TutorialListHolder)Resources.Load(tutInfoAssetPath, typeof(TutorialListHolder));
            if (tutListHolder == null)
            {
                Debug.Log("No tutorial list holder created for this level or the level has been renamed and the Objective list has not been saved with the new name.");
            }
            else
            {
                PopulateTutorialListUsingTutTypeEnum(tutListHolder.tutList);
                tutList = tutListHolder.tutList;
            }
        }
        catch
        {
            // Any exception during loading is logged, and tutList keeps whatever it held before.
            Debug.Log("Something fucked up and it threw an exception on the tutorial list load.");
        }
    }

    /// <summary>
    /// Brings a stored list in line with TutorialType. It drops records whose type number is out of
    /// range, which only happens when the list is longer than the enum. It then appends a default
    /// record for each type with none. For example, 21 records for types 0 to 20 gain records for
    /// 21 and 22, while duplicate records of one type are kept.
    /// </summary>
    public void PopulateTutorialListUsingTutTypeEnum(List<Tutorial> tutListInput)
    {
        { // Remove old values that were deleted from the tutorial list
            bool foundTut = true;
            if (tutListInput.Count > Enum.GetValues(typeof(TutorialType)).Length)
            {
                for (int i = 0; i < tutListInput.Count; i++)
                {
                    foundTut = false;
                    for (int j = 0; j < Enum.GetValues(typeof(TutorialType)).Length; j++)
                    {
                        if ((int)tutListInput[i].tutorialType == j)
                        {
                            foundTut = true;
                        }
                    }

                    if (!foundTut)
                    {
                        tutListInput.RemoveAt(i);
                        // i is decremented after RemoveAt so the entry shifted into slot i is
                        // checked too.
                        i--;
                    }
                }
            }
        }

        { // Add new values that were added to the tutorial enum list
            bool foundTut = true;
            for (int j = 0; j < Enum.GetValues(typeof(TutorialType)).Length; j++)
            {
                foundTut = false;
                for (int i = 0; i < tutListInput.Count; i++)
                {
                    if ((int)tutListInput[i].tutorialType == j)
                    {
                        foundTut = true;
                    }
                }
                if (!foundTut)
                {
                    Tutorial newTut = new Tutorial((TutorialType)j);
                    tutListInput.Add(newTut);
                }
            }
        }


    }

    /// <summary>
    /// Saves each deferred completion through SaveManager and logs the count and each type. An
    /// empty list writes nothing.
    /// </summary>
    internal void SaveCompletedTutorials()
    {
        if (tutorialEndOfLevelCompleteList.Count > 0)
        {
            Debug.Log(string.Format("Saved {0} completed tutorials at end of level.", tutorialEndOfLevelCompleteList.Count));
            for (int i = 0; i < tutorialEndOfLevelCompleteList.Count; i++)
            {
                Debug.Log("Tutorial marked as completed: " + tutorialEndOfLevelCompleteList[i].tutorialType);
                SaveManager.Instance.TutorialCompleted(tutorialEndOfLevelCompleteList[i].tutorialType);
            }
        }
    }

    // Changes tween for internal object to reflect relative screen position
    private bool SetRelativePosTweens(UIWidget popupWithTween, Vector2 from, Vector2 to)
    {
        // Retargets relative position tweens on a popup. Tweens in the forward group run from
        // `from` to `to`. Tweens in the reverse group run from `to` to x = 1 + |from.x| at from.y,
        // for example (-0.5, 0.5) to (0.5, 0.5) forward and (0.5, 0.5) to (1.5, 0.5) in reverse.
        bool wasTweenFound = false;
        ToggleTween currentTutorialToggleTween = popupWithTween.GetComponent<ToggleTween>();
        TweenPositionRelative[] tweenArray = popupWithTween.GetComponents<TweenPositionRelative>();
        if (tweenArray.Length > 0)
        {
            // A ToggleTween is read here whenever any TweenPositionRelative exists, so the widget
            // must carry one.
            int forwardTweenGroup = currentTutorialToggleTween.ForwardTweenGroup;
            int reverseTweenGroup = currentTutorialToggleTween.ReverseTweenGroup;
            for (int i = 0; i < tweenArray.Length; i++)
            {
                if (tweenArray[i].tweenGroup == forwardTweenGroup)
                {
                    tweenArray[i].from = from;
                    tweenArray[i].to = to;
                    wasTweenFound = true;
                }
                if (tweenArray[i].tweenGroup == reverseTweenGroup)
                {
                    tweenArray[i].from = to;
                    Vector2 reverseTweenPos = new Vector2((1 + Mathf.Abs(from.x)), from.y);
                    tweenArray[i].to = reverseTweenPos;
                    wasTweenFound = true;
                }
                // The result is true whenever at least one TweenPositionRelative exists, whether
                // or not its group matched.
                wasTweenFound = true;
            }
            return wasTweenFound;

        }
        else
        {
            Debug.Log("Couldn't find any tweens on " + popupWithTween + " to set.");
            return false;
        }
    }
}
