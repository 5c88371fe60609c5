// Stand-in for the platform SDK's GameInterface: the callbacks (reward, pay) the SDK makes into the game.
using System;

public abstract class GameInterface
{
    public static GameInterface gameInterface;
    public static Action payAction;

    public void SetInterface(GameInterface gi)
    {
        gameInterface = gi;
    }

    public abstract void Reward(string rewardItem);
    public abstract void Pay(string rewardItem);
    public abstract void Payed(string pId);
    public abstract void Owed(string owedItem);
}
