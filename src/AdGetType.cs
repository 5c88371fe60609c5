/// <summary>
/// The reward of the rewarded ad being shown, kept in GameMgr.gt until GameInterfaceImp.Reward.
/// </summary>
public enum AdGetType
{
    Nos,
    Coins,
    NosAndLoad
}
