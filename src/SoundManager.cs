using UnityEngine;

/// <summary>
/// Plays the game's sounds as the sound list data configures them. Effects play on an AudioSource
/// of this object; the music plays on the source handed to SetAudioSourceFromClip. The saved Music
/// and Sound toggles mute what is off.
/// </summary>
public class SoundManager : MonoBehaviour {

	public enum SoundTypes
	{
		GS_Music,
		GS_Pause,
		GS_AchievementEarned,
		GS_MixieFlyIn,
		GS_ButtonPress,
		LS_MixieTouched,
		LS_PageSwitch
	}

	// Resources.Load takes a path relative to a Resources folder, with no extension.
	public static string soundListAssetPath = "Sounds/SoundListBase";

	public SoundListHolder soundListHolder;

	private AudioSource effectsSource;
	private AudioSource musicSource;
	private bool musicEnabled = true;
	private bool soundEnabled = true;

	void Awake () {
		soundListHolder = (SoundListHolder)Resources.Load(soundListAssetPath, typeof(SoundListHolder));
		effectsSource = gameObject.AddComponent<AudioSource>();
		CheckIfSoundAndMusicIsEnabled();
	}

	public void PlaySound(SoundTypes soundType)
	{
		PlaySound(soundType, 0);
	}

	public void PlaySound(SoundTypes soundType, int index)
	{
		ApplySettings(effectsSource, GetSound(soundType).nordabexAudioSourceList [index]);
		effectsSource.Play();
	}

	public void PlaySoundRandomClip(SoundTypes soundType)
	{
		PlaySound(soundType, Random.Range(0, GetSound(soundType).nordabexAudioSourceList.Count));
	}

	public void PlayButtonPress()
	{
		PlaySound(SoundTypes.GS_ButtonPress, 0);
	}

	/// <summary>
	/// Puts that configured source's clip and settings on the given AudioSource. A source given the
	/// music becomes the music source that the Music toggle mutes.
	/// </summary>
	public void SetAudioSourceFromClip(AudioSource audioSource, SoundTypes soundType, int index)
	{
		ApplySettings(audioSource, GetSound(soundType).nordabexAudioSourceList [index]);
		if (soundType == SoundTypes.GS_Music) {
			musicSource = audioSource;
			musicSource.mute = !musicEnabled;
		}
	}

	/// <summary>
	/// A toggle never saved counts as on.
	/// </summary>
	public void CheckIfSoundAndMusicIsEnabled()
	{
		musicEnabled = SaveManager.Instance.GetToggleState(ToggleState.StatesToToggle.Music) != false;
		soundEnabled = SaveManager.Instance.GetToggleState(ToggleState.StatesToToggle.Sound) != false;
		if (musicSource != null) {
			musicSource.mute = !musicEnabled;
		}
		effectsSource.mute = !soundEnabled;
		Debug.Log(string.Format("Music {0}, sound {1}.", musicEnabled ? "on" : "muted", soundEnabled ? "on" : "muted"));
	}

	private NordabexSound GetSound(SoundTypes soundType)
	{
		for (int i = 0; i < soundListHolder.soundList.Count; i++) {
			if (soundListHolder.soundList [i].soundType == soundType) {
				return soundListHolder.soundList [i];
			}
		}
		return null;
	}

	private void ApplySettings(AudioSource audioSource, NordabexAudioSource settings)
	{
		audioSource.clip = settings.clip;
		audioSource.volume = settings.volume;
		audioSource.pitch = settings.pitch;
		audioSource.loop = settings.loop;
	}
}
