using UnityEngine;

/// <summary>
/// The build settings: every scene in build order (Landing is index 0) and the prefabs the code loads.
/// </summary>
public static class Scenes
{
	public static readonly string[] GameSceneNames = { "Grid4x4", "Grid5x5", "Tutorial2048", "Level1", "Level2", "Level3", "Level4", "LevelTutorial" };

	public static void Register()
	{
		LandingScene.RegisterPrefabs();
		GameScenes.RegisterPrefabs();
		EngineHost.RegisterScene("Landing", LandingScene.Build);
		EngineHost.RegisterScene("Level_Selection", LevelSelectionScene.Build);
		foreach (string scene in GameSceneNames)
		{
			string name = scene;
			EngineHost.RegisterScene(name, () => GameScenes.Build(name));
		}
	}
}
