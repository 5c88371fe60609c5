/// <summary>
/// The screen the Garage opens on, kept in GameMgr.bp and read by MenuView at scene start.
/// </summary>
public enum BackPanel
{
    Normal,
    Gift,
    Cars
}
