/*
 * Asset holding the list of sounds. When enabled it creates a missing list, replaces null entries
 * with new sounds of soundTypeToEdit and initializes every entry so each has a source list.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class SoundListHolder : ScriptableObject {
	public List<NordabexSound> soundList;

	public SoundManager.SoundTypes soundTypeToEdit;


	void OnEnable(){
		if (soundList == null) {
			Debug.Log ("soundList was null in onEnable creating new one");
			soundList = new List<NordabexSound> ();
		}
		for (int i = 0; i < soundList.Count; i++) {
			if (soundList [i] == null) {
				Debug.Log ("soundList[x] is null in onEnable creating new one");
				soundList [i] = new NordabexSound (soundTypeToEdit);
			}
			soundList [i].Init ();
		}



	}

}
