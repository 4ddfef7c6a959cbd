using System;
using UnityEngine;

/// <summary>
/// Serializable set of AudioSource settings, mirroring the fields of UnityEngine.AudioSource.
/// 
/// For more information on what each of these are exactly, see http://docs.unity3d.com/ScriptReference/AudioSource.html
/// </summary>
[Serializable]
public class NordabexAudioSource
{
	//Public properties
	public bool currentlyShowingInEditor = false;
	public string name;
	public SoundManager.SoundTypes audioType;
	[SerializeField]
	public bool bypassListenerEffects;
	public bool bypassEffects;
	public bool bypassReverbZones;
	public bool ignoreListenerPause;
	public bool ignoreListenerVolume;
	public bool isPlaying;
	public bool loop;
	public float maxDistance;
	public float minDistance;
	public float dopplerLevel;
	public bool mute;
	public float pan;
	public float panLevel;
	public float pitch;
	public bool playOnAwake;
	public int priority;
	public AudioRolloffMode rolloffMode;
	public float spread;
	public float time;
	public int timeSamples;
	public AudioVelocityUpdateMode velocityUpdateMode;
	public float volume;
	public AudioClip clip;
	public string grabAlias;
	
	/// <summary>
	/// Only the name is set here. Every other field keeps its default of false, 0 or null, so
	/// volume and pitch start at 0 until assigned.
	/// </summary>
	public NordabexAudioSource(string Name)
	{
		name = Name;
	}
}
