/// <summary>
/// What MapView copies out of one Map to build its entry in the track list.
/// </summary>
public class MapArgs
{
    public int id;
    public int sceneId;
    public int gameMode;
    public int limitCar;
    public bool locked;
    public int star;
    public int bestMin;
    public int bestSecond;
    public float bestMillisecond;
    public int lockedStarNum;
}
