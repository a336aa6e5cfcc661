/*
 * Singleton-style audio player: each Awake overwrites the static Instance with the newest
 * SoundManager. PlayAudio stops any clip that is playing before starting the new one on the shared
 * AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    private static SoundManager instance;
    public AudioSource audioSource;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayAudio(AudioClip clip)
    {
        if(audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        audioSource.clip = clip;
        audioSource.Play();
    }
}
