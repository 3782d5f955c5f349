/*
 * Plays the game's sounds on three channels, one AudioSource per sGameSoundType: the looping
 * background music, a foreground loop (the fever sound) and one-shot effects. Clips come from
 * Resources/Sound/<name>.
 */
using System.Collections;
using UnityEngine;

public class audioController : MonoBehaviour
{
    public static audioController instance = null;

    // One source per sGameSoundType, in its order.
    public AudioSource[] audioSources = new AudioSource[3];

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    AudioSource Source(string type)
    {
        return audioSources[(int)System.Enum.Parse(typeof(sGameSoundType), type)];
    }

    public void playAudio(string name, bool loop, float volume = 1f, string type = "oneshot")
    {
        Play(Source(type), name, loop, volume);
    }

    public void EffectSoundPlay(string name, float volume, float pitch, bool loop)
    {
        AudioSource source = audioSources[(int)sGameSoundType.oneshot];
        source.pitch = pitch;
        Play(source, name, loop, volume);
    }

    void Play(AudioSource source, string name, bool loop, float volume)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sound/" + name);
        if (!loop && source == audioSources[(int)sGameSoundType.oneshot])
        {
            source.PlayOneShot(clip, volume);
            return;
        }
        source.clip = clip;
        source.loop = loop;
        source.volume = volume;
        source.Play();
    }

    public void backgroundAudioPitch(float pitch)
    {
        audioSources[(int)sGameSoundType.background].pitch = pitch;
    }

    // Brings the background pitch back to 1 over the next frames.
    public void backgroundAudioPitchFadeOut()
    {
        StartCoroutine(PitchFadeOut());
    }

    IEnumerator PitchFadeOut()
    {
        AudioSource source = audioSources[(int)sGameSoundType.background];
        while (source.pitch != 1f)
        {
            source.pitch = Mathf.MoveTowards(source.pitch, 1f, Time.deltaTime);
            yield return null;
        }
    }

    public void unpauseAudioSource(string type)
    {
        Source(type).UnPause();
    }
}
