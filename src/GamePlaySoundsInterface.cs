/*
 * Lets UI events play the shared button-press sound through SoundManager's singleton.
 */
using UnityEngine;

public class GamePlaySoundsInterface : MonoBehaviour 
{
	public void PlayButtonClickSound()
	{
		MonoBehaviourSingleton<SoundManager>.Instance.PlayButtonPress();
	}
}
