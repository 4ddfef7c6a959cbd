/*
 * Serializable pairing of a sound type with its audio sources; Init creates the list only when it
 * is absent, so serialized entries are kept.
 */
using UnityEngine;

using System.Collections.Generic;

[System.Serializable]
public class NordabexSound {

	public SoundManager.SoundTypes soundType;

	public List<NordabexAudioSource> nordabexAudioSourceList;

	public bool usesMultiple;

	public NordabexSound(SoundManager.SoundTypes SoundType  ){
		soundType = SoundType;
	}

	public void Init(){
		if (nordabexAudioSourceList == null) {
			nordabexAudioSourceList = new List<NordabexAudioSource> ();

		}
	}
}
