using UnityEngine;

/// <summary>
/// Plays the music and the button sounds from two AudioSources on the GameContext object. Clips
/// are loaded from Resources by name; nothing plays while SetManager.SoundMute is on.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource musicAudioCSource;
    public AudioSource btnAudioSource;

    /// <summary>
    /// Called by GameContext.Awake after SetManager exists.
    /// </summary>
    public void Init()
    {
        Instance = this;
        musicAudioCSource = gameObject.AddComponent<AudioSource>();
        musicAudioCSource.loop = true;
        musicAudioCSource.volume = SetManager.Instance.MusicVolume;
        btnAudioSource = gameObject.AddComponent<AudioSource>();
        btnAudioSource.volume = SetManager.Instance.SoundVolume;
        PlayBGM("BGM0");
    }

    /// <summary>
    /// The clip is loaded even when muted, so musicAudioCSource.clip always names the current music.
    /// </summary>
    public void PlayBGM(string name)
    {
        musicAudioCSource.clip = Resources.Load<AudioClip>(name);
        PlayBGM();
    }

    /// <summary>
    /// Applies the mute setting to the current music: stops it when muted, plays it otherwise.
    /// </summary>
    public void PlayBGM()
    {
        musicAudioCSource.mute = SetManager.Instance.SoundMute;
        if (SetManager.Instance.SoundMute)
        {
            musicAudioCSource.Stop();
        }
        else
        {
            musicAudioCSource.Play();
        }
    }

    public void PlayAudio(string name)
    {
        if (!SetManager.Instance.SoundMute)
        {
            btnAudioSource.PlayOneShot(Resources.Load<AudioClip>(name));
        }
    }

    /// <summary>
    /// The music's volume; it also applies the mute setting, so music that PauseView.HidePanel
    /// plays again stays silent while muted.
    /// </summary>
    public float BGMVolume
    {
        set
        {
            musicAudioCSource.volume = value;
            musicAudioCSource.mute = SetManager.Instance.SoundMute;
        }
    }
}
