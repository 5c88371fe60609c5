/*
 * Handles the ad, purchase and owned-item callbacks of GameInterface. Reward reads GameMgr.gt to
 * choose what to grant. It then refreshes the race HUD when outside the Garage scene and the
 * garage panels when inside it. Pay and Payed pass their identifier to GameContext.GetDia. Owed
 * maps item identifiers to unlocks and player flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameInterfaceImp : GameInterface
{

    /// <summary>
    /// Outside the Garage only Nos and Coins are granted; NosAndLoad is ignored there.
    /// </summary>
    public override void Reward(string rewardItem)
    {

        // Fixed amounts: each reward grants 3 nos or 3000 coins, and the rewardItem argument is
        // not read.
        int nosNum = 3;
        int coinNum = 3000;
        if (SceneManager.GetActiveScene().name != "Garage")
        {
            if (GameMgr.gt == AdGetType.Nos)
            {
                PlayerManager.Instance.AddNos(nosNum);
                MessageWindow.Instance.ShowMessage("获取 " + nosNum + " 氮气.");
                // Only the HUD nos counter is refreshed here; the coin branch below updates no
                // display.
                PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
            }
            else
            if (GameMgr.gt == AdGetType.Coins)
            {
                PlayerManager.Instance.AddCoins(coinNum);
                MessageWindow.Instance.ShowMessage("获取 " + coinNum + " 金币.");
            }
        }
        else
        {
            if (GameMgr.gt == AdGetType.Coins)
            {
                PlayerManager.Instance.AddCoins(coinNum);
                MessageWindow.Instance.ShowMessage("获取 " + coinNum + " 金币.");
                // In the Garage, all three panel instances are refreshed so their top bars show
                // the new totals.
                PanelBase<CarsView>.Instance.UpdateCoins();
                PanelBase<MapView>.Instance.UpdateTopText();
                PanelBase<ShopView>.Instance.UpdateTopTexts();
            }
            else
            if (GameMgr.gt == AdGetType.Nos)
            {
                PlayerManager.Instance.AddNos(nosNum);
                MessageWindow.Instance.ShowMessage("获取 " + nosNum + " 氮气.");
                PanelBase<CarsView>.Instance.UpdateNos();
                PanelBase<MapView>.Instance.UpdateTopText();
                PanelBase<ShopView>.Instance.UpdateTopTexts();
            }
            else
            if (GameMgr.gt == AdGetType.NosAndLoad)
            {
                PlayerManager.Instance.AddNos(nosNum);
                MessageWindow.Instance.ShowMessage("获取 " + nosNum + " 氮气.");
                // The nos is added before the map view starts loading the game.
                PanelBase<MapView>.Instance.LoadGameByVideo();
            }
        }
    }

    public override void Pay(string rewardItem)
    {
        GameContext.gameContext.GetDia(rewardItem);
    }

    public override void Payed(string pId)
    {
        GameContext.gameContext.GetDia(pId);
    }

    public override void Owed(string owedItem)
    {
        // Identifiers not listed here return without changing anything.
        switch (owedItem)
        {
            case "removeads":
                PlayerManager.Instance.RemoveAds = true;
                AdsManager.SetRemoveAds(true);
                break;
            case "gift1":
                // gift1 sets Gift0 and gift2 sets Gift1. gift2 needs at least 13 cars in the list.
                CarManager.Instance.cars[4].Locked = false;
                CarManager.Instance.cars[6].Locked = false;
                PlayerManager.Instance.Gift0 = true;
                break;
            case "gift2":
                CarManager.Instance.cars[8].Locked = false;
                CarManager.Instance.cars[10].Locked = false;
                CarManager.Instance.cars[12].Locked = false;
                PlayerManager.Instance.Gift1 = true;
                break;
            case "gift3":
                // gift3 unlocks every car and sets all three gift flags, which covers gift1 and
                // gift2 as well.
                for(int i=0;i< CarManager.Instance.cars.Count;i++)
                    CarManager.Instance.cars[i].Locked = false;

                PlayerManager.Instance.Gift0 = true;
                PlayerManager.Instance.Gift1 = true;
                PlayerManager.Instance.Gift2 = true;
                break;
            default:
                return;
        }
    }
}
