using System;
using UnityEngine;

/// <summary>
/// The Landing scene (build index 0) as its scene file would hold it: the game's own scripts with
/// their inspector values and button wiring, made in dependency order (each script's Awake finds
/// what it needs). Each theme has five pages that ThemeManager slides; the controls, which both
/// themes share, sit beside them under "UI Root". Also the mixie prefabs that the garden and the
/// unlock popup load (blank art).
/// </summary>
public static class LandingScene
{
	/// <summary>Tween groups: pages, popups and mixies tween in (forward) and out (reverse); the
	/// garden buttons' notification tween is a group of its own.</summary>
	const int In = 1, Out = 2, Notify = 3;

	public static void RegisterPrefabs()
	{
		GameObject slotSprite = Template("MixieSlotSprite");
		slotSprite.AddComponent<UI2DSprite>();
		EngineHost.RegisterPrefab("UI/MixieSlotSprite", slotSprite);

		GameObject unearned = Template("UnearnedMixie");
		unearned.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "UnearnedMixie" };
		unearned.AddComponent<LandingScreenMixieSpriteFormatter>();
		EngineHost.RegisterPrefab("Mixies/Garden/Unearned", unearned);

		foreach (string mixie in Enum.GetNames(typeof(GameManager.MixiePieces)))
		{
			// The garden's earned mixie: it blinks, and wobbles (its ToggleTween) when selected.
			GameObject earned = Template(mixie);
			earned.AddComponent<SpriteRenderer>().sprite = new Sprite { name = mixie };
			earned.AddComponent<Animator>();
			RandomBlinker blinker = earned.AddComponent<RandomBlinker>();
			blinker.blinkSprite = new Sprite { name = mixie + "Blink" };
			blinker.mixieType = (GameManager.MixiePieces)Enum.Parse(typeof(GameManager.MixiePieces), mixie);
			earned.AddComponent<LandingScreenMixieSpriteFormatter>();
			Toggle(earned);
			TweenRotation wobble = earned.AddComponent<TweenRotation>();
			wobble.tweenGroup = In;
			wobble.to = new Vector3(0f, 0f, 15f);
			wobble.duration = 0.5f;
			EngineHost.RegisterPrefab("Mixies/Garden/" + mixie, earned);

			// The in-game mixie: the unlock popup shows its sprite, the end of a game drops it.
			GameObject inGame = Template(mixie);
			inGame.AddComponent<SpriteRenderer>().sprite = new Sprite { name = mixie };
			inGame.AddComponent<Animator>();
			inGame.AddComponent<Lifespan>();
			EngineHost.RegisterPrefab("Mixies/InGame/" + mixie, inGame);
		}
	}

	public static void Build()
	{
		new GameObject("SoundManagerRetriever").AddComponent<SoundManagerRetriever>();
		Transform root = new GameObject("UI Root").transform;
		Obj("SetFramerate", root).AddComponent<SetFramerate>();
		Obj("SwipeManager", root).AddComponent<SwipeManager>();
		Obj("APIManager", root).AddComponent<GameSparksManager>();
		GameObject loadingScreen = Obj("LoadingScreen", root, false);

		// The unlock popup, before the garden slots, which read the mixie list it loads.
		GameObject unlockPopup = Popup("MixieUnlockPopup", root);
		UI2DSprite unlockImage = Obj("MixieUnlockImage", unlockPopup.transform).AddComponent<UI2DSprite>();
		UILabel unlockLabel = Label("MixieUnlockLabel", unlockPopup.transform);
		UILabel unlockSubLabel = Label("MixieUnlockSubLabel", unlockPopup.transform);
		Script<MasterMixieManager>(Obj("MasterMixieManager", root), m =>
		{
			m.unlockPopup = unlockPopup;
			m.unlockImage = unlockImage.gameObject;
			m.unlockLabel = unlockLabel.gameObject;
			m.unlockSubLabel = unlockSubLabel.gameObject;
			m.ShowNotificationTime = 3f;
			m.TimeBetweenNotifications = 1f;
		});

		ThemeManager themeManager = Themes(root);

		// Page 2: grid size, play, resume, new game.
		Transform main = Obj("MainPage", root).transform;
		GameObject gridPopup = Popup("Grid5x5Popup", main);
		GameObject newGamePopup = Popup("NewGamePopup", main);
		GridSizeSelector grid = Script<GridSizeSelector>(Obj("GridSizeSelector", main), g =>
		{
			g.Grid4x4Button = Button("Grid4x4Button", main, null, null, "4x4");
			g.Grid5x5Button = Button("Grid5x5Button", main, null, null, "5x5");
			g.ShowVideoButton = Button("ShowVideoButton", gridPopup.transform, null, null);
			g.ButtonLabelColorDisabled = Color.gray;
			g.ButtonLabelColorEnabled = Color.white;
			g.Grid4x4HighScoreLabel = Label("Grid4x4HighScoreLabel", main);
			g.Grid5x5HighScoreLabel = Label("Grid5x5HighScoreLabel", main);
			g.Grid4x4Scene = SceneLoader("Grid4x4Scene", main, "Grid4x4", loadingScreen);
			g.Grid5x5Scene = SceneLoader("Grid5x5Scene", main, "Grid5x5", loadingScreen);
			g.TutorialScene = SceneLoader("TutorialScene", main, "Tutorial2048", loadingScreen);
			g.GridPopup = gridPopup;
			g.ResumeButton = Button("ResumeButton", main, null, null);
		});
		Wire(grid.Grid4x4Button, grid, "SelectGrid4x4");
		Wire(grid.Grid5x5Button, grid, "SelectGrid5x5");
		Button("GridToggleButton", main, grid, "ToggleGrid");
		Wire(grid.ResumeButton, grid, "LoadScene");
		Button("BuyGrid5x5Button", gridPopup.transform, grid, "BuyGrid5x5");
		CloseButton("Grid5x5PopupCloseButton", gridPopup);
		NewGameButton newGame = ScriptButton<NewGameButton>("PlayButton", main, "StartNewGame");
		newGame.NewGamePopup = newGamePopup;
		newGame.OkButton = Button("NewGameOkButton", newGamePopup.transform, grid, "LoadSceneNewGame");
		CloseButton("NewGameCancelButton", newGamePopup);
		Script<LoadScene>(Button("TutorialButton", main, null, null).gameObject, l =>
		{
			l.SceneToLoadName = "Tutorial2048";
			l.LoadingScreen = loadingScreen;
			Wire(l.GetComponent<UIButton>(), l, "LoadWithReferenceBackToLanding");
		});

		// Page 3: stats; page 4: settings and the store.
		Transform settings = Obj("SettingsPage", root).transform;
		GameObject statsPopup = Popup("StatsPopup", settings);
		Script<StatsInfoPopup>(statsPopup, s =>
		{
			s.GamesPlayedLabel = Label("GamesPlayedLabel", statsPopup.transform);
			s.HoursPlayedLabel = Label("HoursPlayedLabel", statsPopup.transform);
			s.LongestComboLabel = Label("LongestComboLabel", statsPopup.transform);
			s.TotalMergesLabel = Label("TotalMergesLabel", statsPopup.transform);
			s.MovesMadeLabel = Label("MovesMadeLabel", statsPopup.transform);
			s.Highscore4x4Label = Label("Highscore4x4Label", statsPopup.transform);
			s.Highscore5x5Label = Label("Highscore5x5Label", statsPopup.transform);
		});
		Button("StatsButton", settings, statsPopup.GetComponent<ToggleTween>(), "PlayFowardTweenGroup");
		CloseButton("StatsCloseButton", statsPopup);
		Toggle("MusicToggle", settings, ToggleState.StatesToToggle.Music, "MusicOffIcon", false, true);
		Toggle("SoundToggle", settings, ToggleState.StatesToToggle.Sound, "SoundOnIcon", true, false);
		Toggle("ConserveBatteryToggle", settings, ToggleState.StatesToToggle.ConserveBattery, "ConserveBatteryOnIcon", false, false);
		Button("ThemeToggleButton", settings, themeManager, "ToggleTheme");
		Button("LightThemeButton", settings, themeManager, "SetLightTheme");
		Button("DarkThemeButton", settings, themeManager, "SetDarkTheme");
		InAppPurchaseHelper store = Script<InAppPurchaseHelper>(Obj("InAppPurchaseHelper", settings), h =>
		{
			h.RemoveAdsButton = Button("RemoveAdsButton", settings, null, null, "Remove Ads");
			h.RemoveAdsLabel = h.RemoveAdsButton.GetComponentInChildren<UILabel>();
			h.RestorePurchasesButton = Button("RestorePurchasesButton", settings, null, null);
		});
		Wire(store.RemoveAdsButton, store, "PurchaseRemoveAds");
		Wire(store.RestorePurchasesButton, store, "RestorePurchases");
		RateAppPopup rate = Obj("RateAppPopup", settings).AddComponent<RateAppPopup>();
		rate.rateText = "Enjoying NA2048? Please take a moment to rate it.";
		rate.rateUrl = "market://details?id=com.nordabex.na2048";
		rate.numberOfGamesPlayedPerReminder = 5;
		Button("RateAppButton", settings, rate, "RateApp");

		// Page 1: the mixie garden.
		Garden(root, themeManager);

		// Page 0: more games and Facebook.
		Transform social = Obj("SocialPage", root).transform;
		ScriptButton<MoreGamesButton>("MoreGamesButton", social, "ClickMoreGamesButton");
		Obj("FacebookButton", social).AddComponent<FacebookButton>();
		GameObject picture = Obj("FacebookProfilePic", social);
		picture.AddComponent<UnityEngine.UI.RawImage>();
		picture.AddComponent<LoadFacebookProfilePic>();
	}

	/// <summary>ThemeManager with each theme's five pages; Page2 of each holds that theme's button to
	/// the garden (Page1), whose scale tween MixieStatusUpdater plays as a notification.</summary>
	static ThemeManager Themes(Transform root)
	{
		GameObject[] pages = new GameObject[10];
		GameObject holder = Obj("ThemeManager", root);
		ThemeManager themes = Script<ThemeManager>(holder, t =>
		{
			for (int i = 0; i < 10; i++)
			{
				pages[i] = Obj((i < 5 ? "LightThemePage" : "DarkThemePage") + i % 5, holder.transform);
				Toggle(pages[i]);
				foreach (int group in new[] { In, Out })
				{
					TweenPositionRelative slide = pages[i].AddComponent<TweenPositionRelative>();
					slide.tweenGroup = group;
					slide.duration = 0.5f;
				}
				// The page fields are named like the pages (LightThemePage0 ... DarkThemePage4).
				typeof(ThemeManager).GetField(pages[i].name).SetValue(t, pages[i]);
			}
			t.ForwardTweenGroup = In;
			t.ReverseTweenGroup = Out;
		});
		foreach (int i in new[] { 2, 7 })
		{
			GameObject button = Button(i < 5 ? "GardenButtonLight" : "GardenButtonDark", pages[i].transform, themes, "PreviousPage").gameObject;
			TweenScale notify = button.AddComponent<TweenScale>();
			notify.tweenGroup = Notify;
			notify.to = new Vector3(1.2f, 1.2f, 1f);
			notify.duration = 0.5f;
		}
		MixieStatusUpdater status = Obj("MixieStatusUpdater", root).AddComponent<MixieStatusUpdater>();
		status.page2ToPage1ButtonLightTheme = pages[2].transform.Find("GardenButtonLight").gameObject;
		status.page2ToPage1ButtonDarkTheme = pages[7].transform.Find("GardenButtonDark").gameObject;
		return themes;
	}

	/// <summary>The garden: one slot per mixie (tap it to select), the texts a selection shows, the
	/// share buttons and the unlock-all button.</summary>
	static void Garden(Transform root, ThemeManager themes)
	{
		Transform garden = Obj("MixieGarden", root).transform;
		Transform slots = Obj("MixieSlots", garden).transform;
		UILabel info = Label("MixieInfoLabel", garden);
		UILabel title = Label("MixieUnlockTitleLabel", garden, "How to unlock:");
		UILabel unlock = Label("MixieUnlockLabel", garden);
		foreach (UILabel label in new[] { info, title, unlock })
			label.gameObject.SetActive(false);
		GameObject spriteRef = (GameObject)Resources.Load("UI/MixieSlotSprite");
		foreach (GameManager.MixiePieces mixie in Enum.GetValues(typeof(GameManager.MixiePieces)))
		{
			GameObject slot = Obj("Mixie" + mixie, slots);
			slot.AddComponent<UIWidget>();
			Label("Mixie" + mixie + "Label", slot.transform);
			MixieManagerInterface m = Script<MixieManagerInterface>(slot, s =>
			{
				s.mixieTypeToHold = mixie;
				s.NGUISpriteRef = spriteRef;
				s.mixieInfoLabel = info;
				s.mixieUnlockTitleLabel = title;
				s.mixieUnlockLabel = unlock;
				s.earnedLeftAnchor = 0.05f; s.earnedRightAnchor = 0.95f; s.earnedBottomAnchor = 0.05f; s.earnedTopAnchor = 0.95f;
				s.unearnedLeftAnchor = 0.25f; s.unearnedRightAnchor = 0.75f; s.unearnedBottomAnchor = 0.25f; s.unearnedTopAnchor = 0.75f;
			});
			Wire(slot.AddComponent<UIButton>(), m, "SelectMixie");
		}
		MixieGardenShareManager share = Obj("MixieGardenShareManager", garden).AddComponent<MixieGardenShareManager>();
		share.NativeShareText = "Look at my Mixie Garden in NA2048!";
		share.FBShareText = "Look at my Mixie Garden in NA2048!";
		share.TwitterShareText = "My #NA2048 Mixie Garden!";
		Button("ShareButton", garden, share, "ShareScreenshot");
		Button("ShareFacebookButton", garden, share, "ShareScreenshotFacebook");
		Button("ShareTwitterButton", garden, share, "ShareScreenshotTwitter");
		ScriptButton<UnlockAllMixiesButton>("UnlockAllMixiesButton", garden, "ClickUnlockAllMixiesButton");
	}

	static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>A prefab's root, inactive so that nothing runs on it before it is registered.</summary>
	static GameObject Template(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>Adds a script with its fields set before its Awake and OnEnable, as a scene file sets
	/// them: the object is held inactive meanwhile.</summary>
	static T Script<T>(GameObject go, Action<T> inspector) where T : Component
	{
		bool active = go.activeSelf;
		go.SetActive(false);
		T script = go.AddComponent<T>();
		inspector(script);
		go.SetActive(active);
		return script;
	}

	static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>An NGUI button whose onClick calls the method (none when target is null), with a
	/// caption label as its child when given.</summary>
	static UIButton Button(string name, Transform parent, MonoBehaviour target, string method, string caption = null)
	{
		UIButton button = Obj(name, parent).AddComponent<UIButton>();
		if (target != null)
			Wire(button, target, method);
		if (caption != null)
			Label(name + "Label", button.transform, caption);
		return button;
	}

	/// <summary>A script on its own button, which calls the script's method.</summary>
	static T ScriptButton<T>(string name, Transform parent, string method) where T : MonoBehaviour
	{
		T script = Obj(name, parent).AddComponent<T>();
		Wire(script.gameObject.AddComponent<UIButton>(), script, method);
		return script;
	}

	static void Wire(UIButton button, MonoBehaviour target, string method)
	{
		button.onClick.Add(new EventDelegate(target, method));
	}

	static ToggleTween Toggle(GameObject go)
	{
		ToggleTween toggle = go.AddComponent<ToggleTween>();
		toggle.ForwardTweenGroup = In;
		toggle.ReverseTweenGroup = Out;
		return toggle;
	}

	/// <summary>A popup: hidden until its ToggleTween scales it in; the reverse group scales it out.</summary>
	static GameObject Popup(string name, Transform parent)
	{
		GameObject popup = Obj(name, parent, false);
		Toggle(popup);
		foreach (int group in new[] { In, Out })
		{
			TweenScale scale = popup.AddComponent<TweenScale>();
			scale.tweenGroup = group;
			scale.from = group == In ? Vector3.zero : Vector3.one;
			scale.to = group == In ? Vector3.one : Vector3.zero;
			scale.duration = 0.3f;
		}
		return popup;
	}

	/// <summary>A popup's close button: ButtonTeller tells the popup to play its reverse group.</summary>
	static void CloseButton(string name, GameObject popup)
	{
		ButtonTeller teller = Obj(name, popup.transform).AddComponent<ButtonTeller>();
		teller.menuToTell = popup;
		teller.functionName = "PlayReverseTweenGroup";
	}

	static LoadScene SceneLoader(string name, Transform parent, string scene, GameObject loadingScreen)
	{
		LoadScene loader = Obj(name, parent).AddComponent<LoadScene>();
		loader.SceneToLoadName = scene;
		loader.LoadingScreen = loadingScreen;
		return loader;
	}

	/// <summary>A settings toggle (tap it to flip) whose target icon shows the state, inverted where
	/// set; the icon's own active state is the state until one is saved.</summary>
	static void Toggle(string name, Transform parent, ToggleState.StatesToToggle type, string icon, bool iconActive, bool invert)
	{
		GameObject go = Obj(name, parent);
		ToggleState toggle = Script<ToggleState>(go, t =>
		{
			t.stateType = type;
			t.TargetGameObject = Obj(icon, go.transform, iconActive);
			t.invertState = invert;
		});
		Wire(go.AddComponent<UIButton>(), toggle, "Toggle");
	}
}
