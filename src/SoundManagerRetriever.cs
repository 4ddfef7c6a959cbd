using UnityEngine;

//this class will grab the sound manager singleton and preserve it for future use.
public class SoundManagerRetriever : MonoBehaviourSingleton<SoundManagerRetriever>
{
    [HideInInspector]
    public AudioSource persistingSoundSource;

    void Awake()
    {
        // A duplicate destroys its object and stops here, so it adds no source and plays nothing.
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        // An existing AudioSource is reused, and one is added only if none is present.
        if (persistingSoundSource == null)
        {
            persistingSoundSource = GetComponent<AudioSource>();
            if (persistingSoundSource == null)
            {
                persistingSoundSource = gameObject.AddComponent<AudioSource>();
            }
        }
    }

    void Start ()
    {
        //assign the clip to the audio source 
        MonoBehaviourSingleton<SoundManager>.Instance.SetAudioSourceFromClip(persistingSoundSource, SoundManager.SoundTypes.GS_Music, 0);
        //start the playback of music clip
        persistingSoundSource.Play();
    }
}
