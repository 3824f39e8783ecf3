/*
 * Plays clips through a fixed pool of AudioSources added to this GameObject, each request taking
 * the first idle one. Start fills the pool, so earlier calls find no source and play nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundRes : MonoBehaviour
{
    private AudioSource gunSoundSource;
    private List<AudioSource> SoundSourceList = new List<AudioSource>();

    private void Start()
    {
        // Fifteen sources cap how many sounds overlap; a request made while all are busy is
        // dropped, not queued.
        for (int i = 0; i < 15; i++)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = null;
            source.volume = 0.5f;
            source.loop = false;
            SoundSourceList.Add(source);
        }
        gunSoundSource = gameObject.AddComponent<AudioSource>();
        gunSoundSource.clip = null;
        gunSoundSource.volume = 0.5f;
        gunSoundSource.loop = false;
    }

    public void playSound(AudioClip ac, float volume)
    {
        AudioSource source = getAS_idle();
        if (source != null)
        {
            source.clip = ac;
            source.volume = volume;
            source.loop = false;
            source.Play();
        }
    }

    public void playSoundLoop(AudioClip ac, float volume)
    {
        // A looping source keeps playing until something stops it, so it stays out of the idle
        // pool.
        AudioSource source = getAS_idle();
        if (source != null)
        {
            source.clip = ac;
            source.volume = volume;
            source.loop = true;
            source.Play();
        }
    }

    private AudioSource getAS_idle()
    {
        // Scans in list order and returns the first source that is not playing.
        foreach (AudioSource source in SoundSourceList)
        {
            if (!source.isPlaying)
            {
                return source;
            }
        }
        return null;
    }
}
