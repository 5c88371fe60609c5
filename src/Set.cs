/*
 * Loads seven settings from PreviewLabs.PlayerPrefs once, in the constructor, and caches them in
 * private fields that the getters return. Each setter updates its field and writes the same key
 * back; Mute, ControlType and CameraPoint also call Flush, the other four do not.
 */
using UnityEngine;

public class Set
{
    public bool isFirst = false;
    /// <summary>
    /// These constants are the stored keys; renaming one makes saved values unreachable and the
    /// defaults below apply again.
    /// </summary>
    public const string STR_MUTE = "Mute";
    public const string STR_CONTROL = "STR_CONTROL";
    public const string STR_CAMERA = "STR_CAMERA";
    public const string STR_BLUR = "STR_BLUR";
    public const string STR_MUSIC_VOLUME = "STR_MUSIC_VOLUME";
    public const string STR_SOUND_VOLUME = "STR_SOUND_VOLUME";
    public const string STR_RATENUM = "STR_RATENUM";

    bool mute;
    bool blur;
    int rateNum;
    int controlType;
    int cameraPoint;
    float musicVolume;
    float soundVolume;
    /// <summary>
    /// Defaults when a key is missing: unmuted, blur on, rate 0, control 0, camera 0, both volumes
    /// 1.
    /// </summary>
    public Set()
    {
        mute = PreviewLabs.PlayerPrefs.GetBool(STR_MUTE, false);
        blur = PreviewLabs.PlayerPrefs.GetBool(STR_BLUR,true);
        rateNum = PreviewLabs.PlayerPrefs.GetInt(STR_RATENUM,0);
        controlType = PreviewLabs.PlayerPrefs.GetInt(STR_CONTROL,0);
        cameraPoint = PreviewLabs.PlayerPrefs.GetInt(STR_CAMERA,0);
        musicVolume = PreviewLabs.PlayerPrefs.GetFloat(STR_MUSIC_VOLUME, 1);
        soundVolume = PreviewLabs.PlayerPrefs.GetFloat(STR_SOUND_VOLUME, 1);
    }
    /// <summary>
    /// 是否静音
    /// </summary>
    public bool Mute
    {
        get { return mute; }
        set
        {
            // Field and stored key change together, and the Flush below writes the stored value
            // out at once.
            mute = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_MUTE, value);
            PreviewLabs.PlayerPrefs.Flush();
           
        }
    }
    public int ControlType
    {
        get { return controlType; }
        set
        {
            // Stored as a plain int; no range is checked here.
            controlType = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_CONTROL, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }
    public int CameraPoint
    {
        get { return cameraPoint; }
        set
        {
            cameraPoint = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_CAMERA, value);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }
    public float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            // Unlike Mute, ControlType and CameraPoint, this setter and the three after it set the
            // key without calling Flush.
            musicVolume = value;
            PreviewLabs.PlayerPrefs.SetFloat(STR_MUSIC_VOLUME, value);
        }
    }
    public float SoundVolume
    {
        get { return soundVolume; }
        set
        {
            soundVolume = value;
            PreviewLabs.PlayerPrefs.SetFloat(STR_SOUND_VOLUME, value);
        }
    }
    public int RateNum
    {
        get { return rateNum; }
        set
        {
            rateNum = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_RATENUM, value);
        }
    }
    public bool Blur
    {
        get { return blur; }
        set
        {
            blur = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_BLUR, value);
        }
    }
}
