/*
 * Asset holding the tutorial list. When enabled it hands a missing list, or one with a null entry,
 * to the tutorial manager's PopulateTutorialListUsingTutTypeEnum, then calls Init on every entry
 * to refresh its state.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TutorialListHolder : ScriptableObject {

	public List<Tutorial> tutList;

	public TutorialManager.TutorialType tutorialTypeToEdit;

	void OnEnable(){
		if (tutList == null) {
			Debug.Log ("tutList was null in onEnable creating new one");
			tutList = new List<Tutorial> ();
			Utils.tutorialManager.PopulateTutorialListUsingTutTypeEnum(tutList);
		}
		for (int i = 0; i < tutList.Count; i++) {
			if (tutList [i] == null) {
				Debug.Log ("tutList[x] is null in onEnable creating new one");
				Utils.tutorialManager.PopulateTutorialListUsingTutTypeEnum(tutList);
			}
			tutList [i].Init ();
		}
	}
}
