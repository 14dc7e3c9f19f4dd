/*
 * Plays library sounds on a serialized pool of AudioSources, treating a source with a null clip as
 * free. _SoundChannels maps each active sound to the source holding it, so a sound occupies at
 * most one source. Stopping clears the clip and frees that source again. Start loads and indexes
 * the library, replacing any inspector value, so playback calls need Start to have run first.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class _SoundChannel
{
    [SerializeField]
    private Sounds m_Sound;
    [SerializeField]
    private AudioSource m_AudioSource;
}

public class AudioPlayer : MonoBehaviour
{
    [SerializeField]
    private AudioLibrary m_AudioLibrary;

    private Dictionary<Sounds, AudioSource> _SoundChannels = new Dictionary<Sounds, AudioSource>();

    private const string AUDIO_LIB_PATH = "AudioData/AudioLibrary";

    [SerializeField]
    private List<AudioSource> _AudioChannels;

    private bool m_IsPLaying = false;

    // Use this for initialization
    void Start()
    {
        m_AudioLibrary = (AudioLibrary)Resources.Load(AUDIO_LIB_PATH);
        m_AudioLibrary.CrateAudioIndexing();
    }

    public void PlaySound(Sounds evalue, bool loop = false, float volume = 1.0f, bool playOneShot = false)
    {
        foreach (AudioSource item in _AudioChannels)
        {
            // Only the first free source is tried. The break below runs whether or not the sound
            // was assigned, so a sound that already holds a source, or a full pool, plays nothing.
            if (item.clip == null)
            {
                item.loop = loop;
                if (AssignChannel(evalue, item))
                {
                    _SoundChannels.Add(evalue, item);
                    item.volume = volume;
                    if (playOneShot)
                    {

                        item.PlayOneShot(item.clip);
                    }
                    else
                    {

                        item.Play();
                    }
                }
                break;
            }
        }
    }

    public void StopSound(Sounds evalue)
    {
        if (GetChannel(evalue) != null)
        {
            GetChannel(evalue).Stop();
        }
        RemoveChannel(evalue);
    }

    public void PauseSound(Sounds evalue)
    {
        if (GetChannel(evalue) != null)
        {
            GetChannel(evalue).Pause();
        }
    }

    public void ResumeSound(Sounds evalue)
    {
        if (GetChannel(evalue) != null)
        {
            GetChannel(evalue).Play();
        }
    }

    public void StopAllsounds()
    {
        foreach (AudioSource item in _AudioChannels)
        {
            if (item.clip != null)
            {
                // The clip is mapped back to its Sounds value by name, because StopSound works by
                // enum key.
                StopSound(m_AudioLibrary.GetSound(item.clip));
            }
        }
    }

    public void PauseAllsounds()
    {
        foreach (AudioSource item in _AudioChannels)
        {
            if (item.clip != null)
            {
                PauseSound(m_AudioLibrary.GetSound(item.clip));
            }
        }
    }

    public void PLayAllSounds()
    {
        foreach (AudioSource item in _AudioChannels)
        {
            // Any source holding a clip is played, paused ones included.
            if (item.clip != null)
            {
                item.Play();
            }
        }
    }

    private bool AssignChannel(Sounds evalue, AudioSource audiosource)
    {
        if (!_SoundChannels.ContainsKey(evalue))
        {
            audiosource.clip = m_AudioLibrary.GetAudioClip(evalue);
            return true;
        }

        return false;
    }

    private void RemoveChannel(Sounds evalue)
    {
        if (_SoundChannels.ContainsKey(evalue))
        {
            // Clearing the clip and loop flag is what marks the source free for the next
            // PlaySound.
            GetChannel(evalue).clip = null;
            GetChannel(evalue).loop = false;
            _SoundChannels.Remove(evalue);
        }

    }

    /// <summary>
    /// Returns null when the sound holds no source.
    /// </summary>
    private AudioSource GetChannel(Sounds evalue)
    {
        AudioSource _AudioSource = null;

        if (_SoundChannels.ContainsKey(evalue))
        {

            _SoundChannels.TryGetValue(evalue, out _AudioSource);
        }

        return _AudioSource;
    }

    public bool IsplayingSound(Sounds evalue)
    {
        // Checks occupancy by clip name, so a paused source, or one whose clip has ended but not
        // been cleared, still counts as playing.
        AudioClip _check = m_AudioLibrary.GetAudioClip(evalue);

        foreach (AudioSource item in _AudioChannels)
        {
            if (item.clip != null)
            {
                if (item.clip.name.Equals(_check.name))
                {
                    return true;
                }

            }
        }
        return false;
    }
}
