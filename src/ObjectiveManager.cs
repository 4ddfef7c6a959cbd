using UnityEngine;

/// <summary>
/// On the game manager's object. Loads the scene's objective list and plays on a copy, so the
/// loaded asset keeps its values.
/// </summary>
public class ObjectiveManager : MonoBehaviour {
	public static string objectiveInfoPath = "LevelConfig/ObjectiveInfo/";

	public ObjectivesList theObjectiveList;
	public ObjectivesList inGameObjectiveList;
	public int maxMoves = 30;

	void Awake () {
		theObjectiveList = (ObjectivesList)Resources.Load(objectiveInfoPath + Application.loadedLevelName, typeof(ObjectivesList));
		inGameObjectiveList = (ObjectivesList)Object.Instantiate(theObjectiveList);
	}
}
