using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Level_Selection scene: the uGUI level map (scroll panel, avatar, one button per level with three
/// star Images, debug buttons, back button) and the NGUI level page (level name, high score, stars,
/// "PlayButton") with the hearts. Roots are built inactive and switched on at the end, so every Awake
/// finds its inspector references set.
/// </summary>
public static class LevelSelectionScene
{
	static readonly Color Filled = new Color(1f, 0.85f, 0f, 1f);
	static readonly Color Empty = new Color(0.5f, 0.5f, 0.5f, 1f);

	public static void Build()
	{
		// uGUI canvas: ButtonCustomization first, so its Start sets the star colours before the buttons read them.
		GameObject canvas = Make("LevelSelectionCanvas", null);
		canvas.SetActive(false);
		ButtonCustomization colours = canvas.AddComponent<ButtonCustomization>();
		colours.starEmptyColor = Empty;
		colours.starFilledColor = Filled;

		GameObject scrollView = Make("ScrollView", canvas);
		GameObject panel = Make("ScrollPanel", scrollView);
		panel.AddComponent<ScrollViewPositionPeristence>().ScrollPanel = panel;
		// The map's scroll test, off as shipped: `set:ScrollView.CameraScrollTest.enabled=true` scrolls the panel.
		CameraScrollTest scroll = scrollView.AddComponent<CameraScrollTest>();
		scroll.objectToScroll = panel;
		scroll.minScrollPosition = 0f;
		scroll.maxScrollPosition = 1500f;
		scroll.enabled = false;

		GameObject avatar = Make("Avatar", panel);
		UpdateLevelSelectorMap map = Make("LevelMap", panel).AddComponent<UpdateLevelSelectorMap>();
		map.avatarAnimator = avatar.AddComponent<SplineAnimator>();

		int number = 1;
		for (int world = 1; world <= 2; world++)
			for (int level = 1; level <= 2; level++, number++)
				LevelButton(panel, world, level, number);

		ManipulateSavedState saved = Make("DebugPanel", canvas).AddComponent<ManipulateSavedState>();
		UiButton(Make("UnlockAllButton", saved.gameObject)).onClick.AddListener(saved.UnlockAllLevels);
		UiButton(Make("ResetButton", saved.gameObject)).onClick.AddListener(saved.ResetPlayerPrefs);

		GameObject back = Make("BackButton", canvas);
		LoadScene toLanding = back.AddComponent<LoadScene>();
		toLanding.SceneToLoadName = "Landing";
		toLanding.LoadingScreen = Make("LoadingScreen", canvas);
		toLanding.LoadingScreen.SetActive(false);
		UiButton(back).onClick.AddListener(toLanding.Load);

		// NGUI: the level page and the hearts.
		GameObject root = Make("UI Root", null);
		root.SetActive(false);
		GameObject page = Make("LevelPage", root);
		UpdateLevelInfo info = page.AddComponent<UpdateLevelInfo>();
		info.levelTitleLabel = Label("LevelTitle", page, "");
		info.highScoreTitle = Label("HighScoreTitle", page, "High Score");
		info.highScoreLabel = Label("HighScore", page, "");
		info.star1 = Make("PageStar1", page);
		info.star2 = Make("PageStar2", page);
		info.star3 = Make("PageStar3", page);
		foreach (GameObject star in new[] { info.star1, info.star2, info.star3 })
			star.AddComponent<UI2DSprite>().color = Empty;
		info.starCompleteColor = Filled;
		info.starNotCompleteColor = Empty;
		info.playButton = Make("PlayButton", page);
		info.playButton.AddComponent<LoadLevelScript>();

		GameObject hearts = Make("Hearts", root);
		HeartUpdater heartUpdater = hearts.AddComponent<HeartUpdater>();
		heartUpdater.NumberOfHearts = Label("HeartCount", hearts, "").GetComponent<UILabel>();
		heartUpdater.HeartRegenerationTimer = Label("HeartTimer", hearts, "").GetComponent<UILabel>();
		heartUpdater.FullHeartsMessage = "Full";

		canvas.SetActive(true);
		root.SetActive(true);
	}

	/// <summary>"Level{n}Button": a uGUI Button with its Image and three star Images "Level{n}Star1..3".</summary>
	static void LevelButton(GameObject panel, int world, int level, int number)
	{
		GameObject go = Make("Level" + number + "Button", panel);
		go.transform.localPosition = new Vector3(0f, 300f * number, 0f);
		UiButton(go);
		LevelButtonUpdater updater = go.AddComponent<LevelButtonUpdater>();
		updater.worldNumber = world;
		updater.levelNumber = level;
		GameObject[] stars = new GameObject[3];
		for (int s = 0; s < 3; s++)
		{
			stars[s] = Make("Level" + number + "Star" + (s + 1), go);
			stars[s].AddComponent<Image>();
		}
		updater.star1 = stars[0];
		updater.star2 = stars[1];
		updater.star3 = stars[2];
	}

	static Button UiButton(GameObject go)
	{
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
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
		go.AddComponent<RectTransform>();
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}
}
