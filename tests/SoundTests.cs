/*
 * Checks that SoundManager plays the sound list's clips with their volume, pitch and loop settings
 * by searching the printed AudioSource lines. It also checks that the music source persists across
 * a scene load, that the music and sound toggles mute separately, and that a null list entry does
 * not stop the later entries from loading.
 */
using UnityEngine;
using Xunit;
using Types = SoundManager.SoundTypes;

/// <summary>J18 and the mute rule: SoundManager plays the sound list's clips with their settings.</summary>
public class SoundTests
{
	static SoundManager Sounds { get { return MonoBehaviourSingleton<SoundManager>.Instance; } }

	[Fact]
	public void J18_EachTypePlaysItsConfiguredClipWithItsSettings()
	{
		Assert.Contains("AudioSource.Play: clip=MainTheme volume=0.6 pitch=1 loop=True", TestGame.Capture(() => TestGame.Start()));
		Assert.Contains("clip=PageSwoosh volume=0.5 pitch=1.2 loop=False", TestGame.Capture(() => Sounds.PlaySound(Types.LS_PageSwitch)));
		Assert.Contains("clip=ButtonClick volume=0.7 pitch=1 loop=False", TestGame.Capture(() => Sounds.PlayButtonPress()));
		Assert.Contains("clip=AchievementChime volume=1 pitch=1.1", TestGame.Capture(() => Sounds.PlaySound(Types.GS_AchievementEarned, 1)));
		// The clip is chosen at random, so either clip of this type passes.
		Assert.Matches("clip=Achievement(Fanfare|Chime)", TestGame.Capture(() => Sounds.PlaySoundRandomClip(Types.GS_AchievementEarned)));

		// The music's source keeps playing across scene loads.
		AudioSource music = SoundManagerRetriever.Instance.persistingSoundSource;
		TestGame.Run("load:Grid4x4");
		Assert.Same(music, SoundManagerRetriever.Instance.persistingSoundSource);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void EachToggleMutesOnlyItsOwnPart()
	{
		TestGame.Start();
		AudioSource music = SoundManagerRetriever.Instance.persistingSoundSource;
		TestGame.Run("tap:MusicToggle");
		Assert.True(music.mute);
		Assert.Contains("clip=ButtonClick volume=0.7 pitch=1 loop=False mute=False", TestGame.Capture(() => Sounds.PlayButtonPress()));

		// Tapping the sound toggle and then the music toggle again leaves the music unmuted, while
		// the effects now print mute=True.
		TestGame.Run("tap:SoundToggle", "tap:MusicToggle");
		Assert.False(music.mute);
		Assert.Contains("clip=PageSwoosh volume=0.5 pitch=1.2 loop=False mute=True", TestGame.Capture(() => Sounds.PlaySound(Types.LS_PageSwitch)));
	}

	[Fact]
	public void AnEmptyEntryOfTheSoundListIsReplacedAndTheLaterSoundsStillLoad()
	{
		TestGame.Start();
		SoundListHolder holder = ScriptableObject.CreateInstance<SoundListHolder>();
		holder.soundList = new System.Collections.Generic.List<NordabexSound> { null, new NordabexSound(Types.GS_Pause) };
		// OnEnable is private, so it is invoked by reflection on a list whose first entry is null.
		typeof(SoundListHolder).GetMethod("OnEnable", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(holder, null);
		Assert.NotNull(holder.soundList[0].nordabexAudioSourceList);
		Assert.NotNull(holder.soundList[1].nordabexAudioSourceList);
	}
}
