/// <summary>
/// The settings as the panels name them, kept by a Set: SoundMute is Set.Mute and CameraType is
/// Set.CameraPoint.
/// </summary>
public class SetManager
{
    public static SetManager Instance;
    Set setting;

    public SetManager()
    {
        Instance = this;
        setting = new Set();
    }

    public bool SoundMute
    {
        get { return setting.Mute; }
        set { setting.Mute = value; }
    }

    public int CameraType
    {
        get { return setting.CameraPoint; }
        set { setting.CameraPoint = value; }
    }

    public int ControlType
    {
        get { return setting.ControlType; }
        set { setting.ControlType = value; }
    }

    public bool Blur
    {
        get { return setting.Blur; }
        set { setting.Blur = value; }
    }

    public float MusicVolume
    {
        get { return setting.MusicVolume; }
        set { setting.MusicVolume = value; }
    }

    public float SoundVolume
    {
        get { return setting.SoundVolume; }
        set { setting.SoundVolume = value; }
    }
}
