using UnityEngine;

/// <summary>
/// The game scenes: Grid4x4, Grid5x5 and Tutorial2048 (2048 mode), Level1..Level4 and LevelTutorial
/// (level mode). Each holds the cameras, the music, the swipe input, the board ("GameManagerPanel"
/// under "GameArea"), the HUD, the tutorial popups and texts, the objective popup, the end-of-game
/// buttons and the mixie unlock popup. Roots whose scripts need inspector values are built inactive
/// and switched on in dependency order: the board first (Utils.gameManager, the layouts), then the
/// UI, then TutorialManager, whose Awake finds the popups by name.
/// </summary>
public static class GameScenes
{
	public const string FallingMixieHolderPath = "Prefabs/FallingMixieHolder";
	static readonly Color StarOn = new Color(1f, 0.85f, 0f, 1f);
	static readonly Color StarOff = new Color(0.5f, 0.5f, 0.5f, 1f);

	public static void Build(string sceneName)
	{
		// The 5x5 grid stays behind its purchase: whatever loads it, the game's own check must pass.
		if (sceneName == "Grid5x5" && !SaveManager.Instance.Is5x5GridEnabled() && !SaveManager.Instance.IsSavedStateExists(LeaderboardManager.GridSize.leaderboard_5x5_grid))
		{
			Debug.Log("Grid5x5 is locked: buy it on the landing screen.");
			Application.LoadLevel(0);
			return;
		}
		bool mode2048 = sceneName == "Grid4x4" || sceneName == "Grid5x5" || sceneName == "Tutorial2048";

		Make("GameRoot", null).AddComponent<Camera>().orthographicSize = 5f;
		Make("Camera", null).AddComponent<Camera>();
		Make("SoundManagerRetriever", null).AddComponent<SoundManagerRetriever>();
		SwipeManager swipe = Make("SwipeManager", null).AddComponent<SwipeManager>();

		// The board. ObjectiveManager comes first: GameManager's Awake takes it.
		GameObject gameArea = Make("GameArea", null);
		gameArea.SetActive(false);
		gameArea.AddComponent<RectTransform>().sizeDelta = new Vector2(5f, 7f);
		GameObject board = Make("GameManagerPanel", gameArea);
		board.AddComponent<ObjectiveManager>();
		board.AddComponent<GameManager>().Mode2048 = mode2048;
		board.AddComponent<Animator>();
		board.AddComponent<EndGameAnimation>().fallingMixieHolderPrefab = (GameObject)Resources.Load(FallingMixieHolderPath);
		gameArea.SetActive(true);

		GameObject tutorialObject = Make("TutorialManager", null);
		tutorialObject.SetActive(false);
		TutorialManager tutorials = tutorialObject.AddComponent<TutorialManager>();

		GameObject ui = Make("UI Root", null);
		ui.SetActive(false);
		Hud(ui, mode2048);

		// The objective popup (StartupScript's level intro); closing it lets the grid's intro popup or tutorials follow.
		GameObject objectivePopup = Popup("ObjectivePopup", ui, false);
		Label("ObjectivePopupLabel", objectivePopup, "Complete the objectives to win!");
		Button("ObjectivePopupClose", objectivePopup, Reverse(objectivePopup), new EventDelegate(swipe, "EnableInputFromPopup"),
			new EventDelegate(tutorials, "CheckForAdditionalIntroPopup"));
		Make("StartupScript", ui).AddComponent<StartupScript>().levelIntroGameObject = objectivePopup;

		// The box popup: its check box acknowledges the tutorial and gives input back.
		GameObject popup = Popup("TutorialPopup", ui, true);
		tutorials.TutorialLabel = Label("TutorialLabel", popup, "").GetComponent<UILabel>();
		tutorials.TutPopupCheckBox = Button("TutorialPopupCheckbox", popup, Reverse(popup),
			new EventDelegate(tutorials, "TutorialPopupAcknowledged"), new EventDelegate(swipe, "EnableInputFromPopup"));

		GameObject imagePopup = Popup("TutorialPopup_WithImage", ui, true);
		Label("TutorialImageLabel", imagePopup, "");
		Sprite2D("TutImage", imagePopup);
		GameObject overlay = Sprite2D("TutImageOverlay", imagePopup);
		overlay.AddComponent<ToggleTween>();
		Tween<TweenScale>(overlay, 5).from = new Vector3(0.5f, 0.5f, 1f);
		tutorials.TutPopupImageOverlayObject = overlay;
		tutorials.TutPopupImageCheckBox = Button("TutorialImageCheckbox", imagePopup, Reverse(imagePopup),
			new EventDelegate(tutorials, "TutorialPopupAcknowledged"), new EventDelegate(swipe, "EnableInputFromPopup"));

		// Text without a box: tapping the top overlay hides the text (ButtonTeller, which
		// TutorialDoneFromScript also presses) and acknowledges; the middle overlay moves on to the next grid.
		GameObject top = ScreenText("TutorialTextOnScreenTop", ui);
		GameObject topOverlay = Sprite2D("TutorialTextOnScreenTopOverlay", ui);
		ButtonTeller teller = topOverlay.AddComponent<ButtonTeller>();
		teller.menuToTell = top;
		teller.functionName = "PlayReverseTweenGroup";
		AddClicks(topOverlay, new EventDelegate(tutorials, "TutorialPopupAcknowledged"), new EventDelegate(swipe, "EnableInputFromPopup"));
		topOverlay.SetActive(false);
		tutorials.TutorialTextOnScreenTopOverlay = topOverlay;
		ScreenText("TutorialTextOnScreenMiddle", ui);
		GameObject middleOverlay = Sprite2D("TutorialTextOnScreenMiddleOverlay", ui);
		AddClicks(middleOverlay, new EventDelegate(tutorials, "NextGridAction"), new EventDelegate(swipe, "EnableInputFromPopup"));
		middleOverlay.SetActive(false);
		tutorials.TutorialTextOnScreenMiddleOverlay = middleOverlay;

		tutorials.arrowObject = Make("TutorialArrow", ui);
		tutorials.arrowObject.AddComponent<SpriteRenderer>().bounds = new Bounds(Vector3.zero, new Vector3(0.5f, 0.5f, 0f));
		tutorials.arrowObject.SetActive(false);
		tutorials.tutorialCounter = Fader(Label("TutorialCounter", ui, ""));
		tutorials.tutorialCounter.SetActive(false);

		// The multi-trigger tutorials' complete popup: its check mark finishes the tutorial.
		GameObject complete = Popup("TutorialCompletePopup", ui, false);
		tutorials.TutorialCompletePopup = complete;
		tutorials.tutCompleteLabel = Label("TutCompleteLabel", complete, "");
		tutorials.tutCompleteCheckmark = Button("TutCompleteCheckmark", complete, Reverse(complete),
			new EventDelegate(tutorials, "TutorialFinished"), new EventDelegate(swipe, "EnableInputFromPopup"));

		// End of game and pause menu: try again (the mixies clear the board), return, reload, pause, resume.
		GameObject endGame = Make("EndGameMenu", ui);
		ReturnToLevelSelect returner = endGame.AddComponent<ReturnToLevelSelect>();
		EventDelegate click = new EventDelegate(endGame.AddComponent<GamePlaySoundsInterface>(), "PlayButtonClickSound");
		Button("TryAgainButton", endGame, click, new EventDelegate(returner, "ClearBoardReloadLevel"));
		Button("ReturnButton", endGame, click, new EventDelegate(returner, "ReturnToLevelSelection"));
		Button("ReloadButton", endGame, click, new EventDelegate(returner, "ReloadCurrentLevel"));
		Button("PauseButton", endGame, new EventDelegate(swipe, "DisableInputFromPauseMenu"));
		Button("ResumeGameButton", endGame, click, new EventDelegate(swipe, "EnableInputFromPauseMenu"));

		// Mixies earned here (the tutorial achievement) unlock here.
		GameObject mixies = Make("MixieManager", ui);
		MasterMixieManager master = mixies.AddComponent<MasterMixieManager>();
		master.unlockPopup = Popup("MixieUnlockPopup", mixies, false);
		master.unlockImage = Sprite2D("MixieUnlockImage", master.unlockPopup);
		master.unlockLabel = Label("MixieUnlockLabel", master.unlockPopup, "");
		master.unlockSubLabel = Label("MixieUnlockSubLabel", master.unlockPopup, "");
		master.ShowNotificationTime = 2f;
		master.TimeBetweenNotifications = 0.5f;

		ui.SetActive(true);
		tutorialObject.SetActive(true);
	}

	/// <summary>Score and combo bar; in level mode also the stars, the star progress bars, the moves, the hearts and the objectives.</summary>
	static void Hud(GameObject ui, bool mode2048)
	{
		GameObject hud = Make("HUD", ui);
		Label("ScoreLabel", hud, "0").AddComponent<ScorePopulator>();
		GameObject combo = Make("ComboBar", hud);
		combo.AddComponent<ComboProgressBar>().comboProgressBarScript = combo.AddComponent<UIProgressBar>();
		if (mode2048)
			return;

		GameObject starPanel = Make("StarPanel", hud);
		StarPopulator stars = starPanel.AddComponent<StarPopulator>();
		stars.starCompleteColor = StarOn;
		stars.starNotCompleteColor = StarOff;
		stars.star1 = Sprite2D("Star1", starPanel);
		stars.star2 = Sprite2D("Star2", starPanel);
		stars.star3 = Sprite2D("Star3", starPanel);

		GameObject progress = Make("ProgressBar", hud);
		ProgressBarMasterScript bars = progress.AddComponent<ProgressBarMasterScript>();
		bars.starCompleteColor = StarOn;
		bars.starNotCompleteColor = StarOff;
		bars.oneStarProgressBarUIScript = ProgressBar("ProgBarOne", progress);
		bars.twoStarProgressBarUIScript = ProgressBar("ProgBarTwo", progress);
		bars.threeStarProgressBarUIScript = ProgressBar("ProgBarThree", progress);
		bars.progBarOneFG = bars.oneStarProgressBarUIScript.foregroundWidget.gameObject;
		bars.progBarOneBG = bars.oneStarProgressBarUIScript.backgroundWidget.gameObject;
		bars.progBarTwoFG = bars.twoStarProgressBarUIScript.foregroundWidget.gameObject;
		bars.progBarTwoBG = bars.twoStarProgressBarUIScript.backgroundWidget.gameObject;
		bars.progBarOneStar = Sprite2D("ProgStar1", progress);
		bars.progBarTwoStar = Sprite2D("ProgStar2", progress);
		bars.progBarThreeStar = Sprite2D("ProgStar3", progress);

		GameObject moves = Sprite2D("MoveBackground", hud);
		moves.GetComponent<UI2DSprite>().color = new Color(0.2f, 0.6f, 1f, 1f);
		MoveBlinker blinker = moves.AddComponent<MoveBlinker>();
		blinker.moveBackground = moves;
		blinker.blinkRatePerSecond = 2f;
		blinker.blinkPrimaryColor = new Color(1f, 0.2f, 0.2f, 1f);
		blinker.blinkSecondaryColor = new Color(1f, 1f, 1f, 1f);

		GameObject hearts = Make("Hearts", hud);
		HeartUpdater heartUpdater = hearts.AddComponent<HeartUpdater>();
		heartUpdater.NumberOfHearts = Label("HeartCount", hearts, "").GetComponent<UILabel>();
		heartUpdater.HeartRegenerationTimer = Label("HeartTimer", hearts, "").GetComponent<UILabel>();
		heartUpdater.FullHeartsMessage = "Full";

		GameObject objectives = Make("ObjectivePanel", ui);
		objectives.AddComponent<UIWidget>();
		ObjectiveUIAnim anim = objectives.AddComponent<ObjectiveUIAnim>();
		anim.objectiveCompleteSprite = new Sprite { name = "ObjectiveCheck" };
		anim.objectiveCompleteSpriteUnderlay = new Sprite { name = "ObjectiveCheckUnderlay" };
	}

	/// <summary>The prefabs the game scenes load or instantiate, with blank art.</summary>
	public static void RegisterPrefabs()
	{
		GameObject objective = Sprite2D("Objective", null);
		objective.AddComponent<UIProgressBar>();
		objective.AddComponent<TweenAlpha>();
		objective.AddComponent<TweenScale>();
		objective.AddComponent<TweenPositionRelative>();
		ObjectiveReferenceHolder refs = objective.AddComponent<ObjectiveReferenceHolder>();
		refs.ObjectiveSprite = Sprite2D("ObjectiveSprite", objective);
		refs.ObjectiveCheckMark_Check = Sprite2D("ObjectiveCheckMark_Check", objective);
		refs.ObjectiveCheckMark_Check.GetComponent<UI2DSprite>().alpha = 0f;
		refs.CheckMarkUnderlay = Sprite2D("CheckMarkUnderlay", objective);
		refs.CheckMarkUnderlay.GetComponent<UI2DSprite>().alpha = 0f;
		refs.ObjectiveCounter = Label("ObjectiveCounter", objective, "");
		refs.ObjectiveCounter.AddComponent<TweenAlpha>();
		EngineHost.RegisterPrefab("UI/Objective", objective);

		foreach (string effect in new[] { "wildCardAnimGO", "mixieEatingAnimGO", "standardMergeAnimGO", "specialRemoveTileAnimGO" })
		{
			GameObject go = Make(effect, null);
			go.AddComponent<SpriteRenderer>();
			EngineHost.RegisterPrefab("Animations/" + effect, go);
		}

		// EndGameAnimation's falling holder: its clip events go to AnimationBufferToMixie; its first
		// child is the in-game mixie added at the drop (LandingScene's "Mixies/InGame/*", with Lifespan and Animator).
		GameObject holder = Make("FallingMixieHolder", null);
		holder.AddComponent<Animation>();
		holder.AddComponent<AnimationBufferToMixie>();
		EngineHost.RegisterPrefab(FallingMixieHolderPath, holder);
	}

	static UIProgressBar ProgressBar(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		UIProgressBar bar = go.AddComponent<UIProgressBar>();
		bar.foregroundWidget = Sprite2D(name + "FG", go).GetComponent<UI2DSprite>();
		bar.backgroundWidget = Sprite2D(name + "BG", go).GetComponent<UI2DSprite>();
		return bar;
	}

	/// <summary>A popup: hidden (alpha 0) until its ToggleTween plays.</summary>
	static GameObject Popup(string name, GameObject parent, bool active)
	{
		GameObject go = Fader(Sprite2D(name, parent));
		go.SetActive(active);
		return go;
	}

	/// <summary>TutorialTextOnScreen*: a label with its TutorialTextState.</summary>
	static GameObject ScreenText(string name, GameObject parent)
	{
		GameObject go = Fader(Label(name, parent, ""));
		go.AddComponent<TutorialTextState>();
		return go;
	}

	/// <summary>A widget at alpha 0 with a ToggleTween: group 0 fades it in, group 1 fades it out.</summary>
	static GameObject Fader(GameObject go)
	{
		go.GetComponent<UIWidget>().alpha = 0f;
		go.AddComponent<ToggleTween>().ReverseTweenGroup = 1;
		Tween<TweenAlpha>(go, 0).from = 0f;
		Tween<TweenAlpha>(go, 1).to = 0f;
		return go;
	}

	static T Tween<T>(GameObject go, int group) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.tweenGroup = group;
		tween.duration = 0.3f;
		return tween;
	}

	static EventDelegate Reverse(GameObject popup)
	{
		return new EventDelegate(popup.GetComponent<ToggleTween>(), "PlayReverseTweenGroup");
	}

	static GameObject Button(string name, GameObject parent, params EventDelegate[] onClick)
	{
		GameObject go = Sprite2D(name, parent);
		AddClicks(go, onClick);
		return go;
	}

	static void AddClicks(GameObject go, params EventDelegate[] onClick)
	{
		go.AddComponent<UIButton>().onClick.AddRange(onClick);
	}

	static GameObject Sprite2D(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UI2DSprite>();
		return go;
	}

	static GameObject Label(string name, GameObject parent, string text)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}
}
