/// <summary>
/// The race rules of a track. GameData.gamemode holds these as ints, indexed by map id.
/// </summary>
public enum GameMode
{
    Classics,
    LimitTime,
    OneVsOne,
    TestDrive,
    WeedOut
}
