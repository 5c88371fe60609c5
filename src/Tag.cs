/*
 * 功能：存储游戏中的自定义物件的tag
 */

public class Tag
{
    /// <summary>
    /// Each constant's value matches its own name, so tag comparisons use these exact strings.
    /// </summary>
    public const string Player = "Player";
    public const string AI = "AI";
    public const string Wall = "Wall";
    public const string NOS1= "NOS1";
    public const string NOS2 = "NOS2";
}
