using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays music and SFX, and keeps both mute states in PlayerPrefs.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    // Different Audio categories.
    [SerializeField] AudioSource[] bgSources;
    [SerializeField] AudioSource[] uiSources;

    [SerializeField] AudioClip[] audioClips;

    /// <summary>
    /// Keyed by index in audioClips, so SFX_TYPE values must match that order. Null slots get no
    /// key, and looking them up throws.
    /// </summary>
    Dictionary<int, AudioClip> clips = new Dictionary<int, AudioClip>();

    public bool MuteSFX {
        get { return PlayerPrefs.GetInt("MuteSFX") == 1; }
        // Stored as 1 or 0. Setting the value reapplies mute and refreshes the icons right away.
        set { PlayerPrefs.SetInt("MuteSFX", System.Convert.ToInt32(value)); ToggleMute();
        }
    }

    public bool MuteMusic {
        get { return PlayerPrefs.GetInt("MuteMusic") == 1; }
        set { PlayerPrefs.SetInt("MuteMusic", System.Convert.ToInt32(value)); ToggleMute();
        }
    }

    /// <summary>
    /// Clips are mapped first, then the saved mute state is applied. This needs
    /// GameManager.Instance to exist already.
    /// </summary>
    void Awake()
    {
        // Initlize audio source for the sound map.
        Initialize();

        // Toggle mute using the stored data.
        ToggleMute();
    }

    void Initialize()
    {
        // There are no audio clips set in manager.
        if (audioClips.Length <= 0)
            return;

        // Add Audio sources in sound map dictionary for easy access and jugeling.
        for(int i = 0; i < audioClips.Length; i++)
        {
            if (audioClips[i] != null)
                clips[i] = audioClips[i];
        }
    }


    // Toggle the music and audio maps.
    void ToggleMute()
    {
        // There are 2 channels for audio clips - Music and SFX.
        foreach (AudioSource source in bgSources)
        {
            source.mute = MuteMusic;
        }

        foreach(AudioSource source in uiSources)
        {
            source.mute = MuteSFX;
        }

        // Update the UI toggles.
        GameManager.Instance.ToggleAudioIcons(MuteMusic, MuteSFX);
    }

    // Listener
    public void SoundPress()
    {
        MuteSFX = !MuteSFX;
    }

    public void MusicPress()
    {
        MuteMusic = !MuteMusic;
    }

    /// <summary>
    /// PlayClipAtPoint does not go through uiSources, so their mute flag does not cover it and the
    /// MuteSFX check is needed.
    /// </summary>
    public void PlayOneShot(SFX_TYPE clipType, float volume = 1)
    {
        // Dont play the sound if sfx are muted
        if (MuteSFX)
            return;

        // Get the clip using SoundMap and play it once using camera point.
        AudioSource.PlayClipAtPoint(clips[(int)clipType], Camera.main.transform.position, volume);
    }
}
