/*
 * Drives the garage through scripted clicks and waits, then checks on-screen text, manager state
 * and saved values. It covers the starting purse, car browsing and buying, upgrades, paint, daily
 * sign-in, settings, the shop, store callbacks, ads and dialogs. Small helpers read the car
 * colour, the message window and the button list that the show command reports. Many tests check
 * values again after Play.Restart to prove they were saved, and SignedADayAgo edits saved data
 * directly. Tests that change static flags put them back in finally blocks, so later tests start
 * from the same state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GarageTests
{
    static void ToGarage()
    {
        // Used after Play.Restart to get from the start screen back to the garage; the wait gives
        // the click time to act before the caller asserts anything.
        Play.Do("click btnStart", "wait 0.5");
    }

    static Color CarColour()
    {
        // Reads the _DiffuseColor of the body material on the PlayShare under CarPos, where both
        // paint previews and applied colours show up.
        return Commands.Find("CarPos").GetComponentInChildren<PlayShare>().bodyMaterial.GetColor("_DiffuseColor");
    }

    static string Message()
    {
        // Failure paths in the shop, upgrades and sign-in all assert on this text.
        return Play.Text("messageWindow/txt");
    }

    static bool Takes(string button)
    {
        string shown = Play.Do("show");
        // Only the part after the last "buttons:" counts, so earlier listings are ignored. The
        // label itself is token 0, so any real match has index 1 or more. For "buttons: btnNext
        // btnBack", btnNext is at index 1 and the result is true.
        return Array.IndexOf(shown.Substring(shown.LastIndexOf("buttons:")).Split(' '), button) > 0;
    }

    [Fact]
    public void MenuStartOpensTheGarageWithTheStartingPurse()
    {
        Play.Garage();
        // The hidden start button means the garage, not the title, is on screen. The next lines
        // pin the starting purse that later arithmetic builds on: 1000 coins, 5 tickets and 3
        // nitro.
        Assert.False(Play.Shown("btnStart"));
        Assert.Equal("1000", Play.Text("txtPlayerCoins"));
        Assert.Equal("5", Play.Text("txtPlayerTickets"));
        Assert.Equal("3", Play.Text("txtPlayerNos"));
        Assert.Equal("Rookie", Play.Text("txtCarName"));
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void NextAndPreviousSlideToTheNeighbourCar()
    {
        Play.Garage();
        // The two clicks come with no wait between them. Sprinter is also what a single click
        // reaches elsewhere, so the second click during the slide must not move a further step.
        Play.Do("click btnNextCar", "click btnNextCar", "wait 0.5");
        Assert.Equal("Sprinter", Play.Text("txtCarName"));
        Assert.Equal("800", Play.Text("txtCarCoin"));
        // The speed bar shows this car's speed as 159 out of 300, checked to three decimals.
        Assert.Equal(159 / 300f, CarsView.Instance.imgSpeed.fillAmount, 3);
        Assert.True(Play.Shown("btnBuyCar"));
        // While a locked car is shown, btnNext is missing from the reported buttons; it comes back
        // on the owned Rookie.
        Assert.False(Takes("btnNext"));
        // Sliding must swap the model, leaving exactly one child under CarPos.
        Assert.Equal(1, Commands.Find("CarPos").transform.childCount);
        Play.Do("click btnPreCar", "wait 0.5");
        Assert.Equal("Rookie", Play.Text("txtCarName"));
        Assert.False(Play.Shown("btnBuyCar"));
        Assert.True(Takes("btnNext"));
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void BuyingChargesTheCarsCurrencyOrOpensTheShop()
    {
        Play.Garage();
        // Sprinter costs 800 coins, so 1000 - 800 leaves 200, and its buy button goes away.
        Play.Do("click btnNextCar", "wait 0.5", "click btnBuyCar");
        Assert.Equal("200", Play.Text("txtPlayerCoins"));
        Assert.Equal("解锁成功", Message());
        Assert.False(Play.Shown("btnBuyCar"));
        // The next car is paid in tickets, and it takes all 5.
        Play.Do("click btnNextCar", "wait 0.5", "click btnBuyCar");
        Assert.Equal("0", Play.Text("txtPlayerTickets"));
        Play.Do("click btnNextCar", "wait 0.5", "click btnBuyCar");
        // With 200 coins the third car is unaffordable, so the message appears and the shop opens
        // on its diamond panel.
        Assert.Equal("没有足够的金币", Message());
        Assert.True(Play.Shown("imgShopDiamond"));
        // The shop must be closed before the next car can be reached; that car is paid in tickets
        // and there are none left.
        Play.Do("click btnCloseShop", "wait 0.5", "click btnNextCar", "wait 0.5", "click btnBuyCar");
        Assert.Equal("没有足够的钻石", Message());
        // After the restart only what was bought persists: cars[2] is unlocked, cars[3] is still
        // locked and 200 coins remain.
        Play.Restart();
        Assert.False(CarManager.Instance.cars[2].Locked);
        Assert.True(CarManager.Instance.cars[3].Locked);
        Assert.Equal(200, PlayerManager.Instance.Coins);
    }

    [Fact]
    public void UpgradesChargeRaiseTheLevelAndStopAtTheTop()
    {
        Play.Garage();
        // The first speed step costs 200: 1000 - 200 = 800, the level becomes Lv.2 and the next
        // step is priced at 400.
        Play.Do("click btnUp", "click btnUpSpeed");
        Assert.Equal("800", Play.Text("txtPlayerCoins"));
        Assert.Equal("Lv.2", Play.Text("txtLevelSpeed"));
        Assert.Equal("156", Play.Text("txtCurrentSpeed"));
        Assert.Equal("162", Play.Text("txtNextSpeed"));
        Assert.Equal("400", Play.Text("txtSpeedUpCoins"));
        // Three more first steps at 200 each bring 800 down to 200.
        Play.Do("click btnUpBrake", "click btnUpFuel", "click btnUpAcc");
        Assert.Equal("200", Play.Text("txtPlayerCoins"));
        Assert.Equal("1650", Play.Text("txtCurrentBrake"));
        Assert.Equal("11", Play.Text("txtCurrentFuel"));
        Assert.Equal("3200", Play.Text("txtCurrentAcc"));
        Play.Do("click btnUpAcc");
        Assert.Equal("没有足够的金币", Message());
        // A failed purchase must leave the acceleration level where the one paid step put it.
        Assert.Equal(1, CarManager.Instance.currentCar.AccLevel);
        PlayerManager.Instance.AddCoins(3000);
        // 200 + 3000 = 3200. The three speed steps cost 400 + 800 + 1600 = 2800, leaving 400 at
        // Lv.5, where the current value reads Max.
        Play.Do("click btnCloseShop", "wait 0.5", "click btnUp", "click btnUpSpeed", "click btnUpSpeed", "click btnUpSpeed");
        Assert.Equal("Lv.5", Play.Text("txtLevelSpeed"));
        Assert.Equal("Max", Play.Text("txtCurrentSpeed"));
        Assert.Equal("400", Play.Text("txtPlayerCoins"));
        Play.Do("click btnUpSpeed");
        // Clicking past the top level shows a message instead of charging.
        Assert.Equal("最高等级", Message());
        // Upgrading a locked car is refused with a message, and its speed stays at Lv.1.
        Play.Do("click btnBack", "click btnNextCar", "wait 0.5", "click btnUp", "click btnUpSpeed");
        Assert.Equal("解锁", Message());
        Assert.Equal("Lv.1", Play.Text("txtLevelSpeed"));
    }

    [Fact]
    public void PaintPreviewsAppliesForFiveHundredAndBackDropsThePreview()
    {
        Play.Garage();
        // Picking a swatch only previews it; back must restore white and close the paint panel.
        Play.Do("click btnColor", "click btnColors0");
        Assert.Equal(Color.red, CarColour());
        Play.Do("click btnBack");
        Assert.Equal(Color.white, CarColour());
        Assert.False(Play.Shown("imgColor"));
        // Applying costs 500 (1000 - 500). The blue colour and the balance must both come back
        // after a restart.
        Play.Do("click btnColor", "click btnColors1", "click btnApplyColor");
        Assert.Equal("500", Play.Text("txtPlayerCoins"));
        Play.Restart();
        ToGarage();
        Assert.Equal(Color.blue, CarColour());
        Assert.Equal("500", Play.Text("txtPlayerCoins"));
    }

    /// <summary>Moves the last claim's time, saved field by field as Sign stores it, one day back.</summary>
    static void SignedADayAgo()
    {
        string[] keys = { "Year_STR", "Month_STR", "Day_STR", "Hour_STR", "Minute_STR", "Second_STR" };
        // PlayerPrefs.GetInt yields 0 for a missing key, and a year, month or day of 0 makes the
        // DateTime constructor throw, so a claim must have been saved first.
        int[] v = Array.ConvertAll(keys, k => UnityEngine.PlayerPrefs.GetInt(k));
        // AddDays handles the roll-over, so a claim on the first of a month moves to the last day
        // of the previous month, changing the month key and possibly the year.
        DateTime t = new DateTime(v[0], v[1], v[2], v[3], v[4], v[5]).AddDays(-1);
        int[] back = { t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second };
        for (int i = 0; i < keys.Length; i++)
        {
            UnityEngine.PlayerPrefs.SetInt(keys[i], back[i]);
        }
    }

    [Fact]
    public void SignInOffersOneRewardADayForSevenDays()
    {
        Play.Garage();
        // Each pass claims one day, then fakes the passing of a day and relaunches, so all seven
        // slots are claimed in order.
        for (int day = 0; day < 7; day++)
        {
            Play.Do("click btnShowSign", "wait 1.5");
            int coins = PlayerManager.Instance.Coins;
            // The echoed "clicked" reply proves the day's button accepted the click.
            Assert.Equal("clicked btnSigns" + day, Play.Do("click btnSigns" + day));
            int got = PlayerManager.Instance.Coins - coins;
            // A zero coin change means the reward was the non-coin one, and the message must
            // contain that text. Otherwise it must name the number of coins gained.
            Assert.Contains(got == 0 ? "1钻石" : got + "金币", Message());
            Play.Do("click btnShowSign", "wait 1.5");
            // Reopening on the same day must not offer the next day's button, and the claimed slot
            // shows its marker.
            Assert.False(Play.Shown("btnSigns" + (day + 1)));
            Assert.True(Play.Shown("Geteds" + day));
            SignedADayAgo();
            Play.Restart();
            ToGarage();
        }
        // Compared with the starting 1000 coins and 5 tickets, the seven claims add 51000 coins
        // and 28 tickets in all.
        Assert.Equal("52000", Play.Text("txtPlayerCoins"));
        Assert.Equal("33", Play.Text("txtPlayerTickets"));
    }

    [Fact]
    public void SettingsApplyAtOnceAndSurviveARestart()
    {
        Play.Garage();
        // Sound and blur are toggled off, the two dropdowns and two sliders are set, and every
        // change is checked before closing the panel.
        Play.Do("click btnSet", "click btnSound", "click btnBlur", "set dropCamera 2", "set dropControl 1", "set musicSlider 0.3", "set soundSlider 0.4");
        Assert.Equal("Off", Play.Text("txtSound"));
        Assert.Equal("Off", Play.Text("txtBlur"));
        // Turning sound off must stop the music at once, not after a restart.
        Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
        Assert.Equal(0.3f, SoundManager.Instance.musicAudioCSource.volume);
        Play.Do("click SetView/btnClose");
        Play.Restart();
        Assert.False(SoundManager.Instance.musicAudioCSource.isPlaying);
        // The sound slider sets the button audio volume, and it must survive the restart.
        Assert.Equal(0.4f, SoundManager.Instance.btnAudioSource.volume);
        ToGarage();
        Play.Do("click btnSet");
        Assert.Equal("Off", Play.Text("txtSound"));
        Assert.Equal("Off", Play.Text("txtBlur"));
        Assert.Equal(2, SetView.Instance.dropCamera.value);
        Assert.Equal(1, SetView.Instance.dropControl.value);
        Assert.Equal(0.3f, SetView.Instance.musicSlider.value);
        // Toggling sound back on restarts the music.
        Play.Do("click btnSound");
        Assert.True(SoundManager.Instance.musicAudioCSource.isPlaying);
    }

    [Fact]
    public void ShopTradesDiamondsForCoinsAndGiftsUnlockTheirCars()
    {
        Play.Garage();
        // Item 0 trades all 5 tickets for 2000 coins: 1000 + 2000 = 3000.
        Play.Do("click btnOpenShop", "click btnShopItem0");
        Assert.Equal("3000", Play.Text("ShopView/txtPlayerCoins"));
        Assert.Equal("0", Play.Text("ShopView/txtPlayerTickets"));
        Play.Do("click btnShopItem4");
        Assert.Equal("票不够", Message());
        // Starting from 0 tickets this gives 109, enough for item 4.
        PlayerManager.Instance.AddTickets(109);
        Play.Do("click btnShopItem4", "click btnShowGift");
        // Item 4 adds 5000 coins (3000 + 5000), and the shop is then switched to its gift panel.
        Assert.Equal("8000", Play.Text("ShopView/txtPlayerCoins"));
        Assert.True(Play.Shown("imgShopGift"));
        Assert.False(Play.Shown("imgShopDiamond"));
        Play.Do("click btnGift1");
        // Without enough tickets the gift is refused and the shop falls back to its diamond panel.
        Assert.Equal("没有钻石", Message());
        Assert.True(Play.Shown("imgShopDiamond"));
        Play.Do("click btnShowGift", "click btnGift0");
        Assert.Equal("0", Play.Text("ShopView/txtPlayerTickets"));
        // Gift 0 spends the remaining tickets and then no longer appears among the clickable
        // buttons.
        Assert.False(Takes("btnGift0"));
        Play.Do("click btnCloseShop", "wait 0.5");
        Assert.Equal("Blaze", Play.Text("txtCarName"));
        Assert.False(Play.Shown("btnBuyCar"));
        // Closing the shop lands on Blaze, already owned, so the gift unlocked cars[4] and
        // selected it.
        Assert.False(CarManager.Instance.cars[4].Locked);
    }

    [Fact]
    public void SpecialOfferOpensFromTheGarageAndOnTheNextGarageStart()
    {
        Play.Garage();
        Play.Do("click btnShowSpecial");
        Assert.True(Play.Shown("imgShopGift"));
        // With bp set to Gift, loading the garage scene opens on the offers, where btnSpecial2
        // shows the priced offer.
        GameMgr.bp = BackPanel.Gift;
        SceneManager.LoadScene("Garage");
        Play.Do("wait 1", "click btnSpecial2");
        Assert.True(Play.Shown("imgSpecial"));
        Assert.Equal("4.99$", Play.Text("txtPrice"));
        Play.Do("click btnBuy", "click ShopView/btnClose", "wait 0.5");
        // Buy only starts a store purchase; Gift2 stays false because no store callback has
        // arrived.
        Assert.False(PlayerManager.Instance.Gift2);
        Assert.Equal("Rookie", Play.Text("txtCarName"));
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void BackFromARaceTheGarageOpensAtOnce()
    {
        Play.Start();
        // BackPanel.Cars makes the loaded garage open straight on the car view, skipping the start
        // button.
        GameMgr.bp = BackPanel.Cars;
        SceneManager.LoadScene("Garage");
        Play.Do("wait 1");
        Assert.Equal("Rookie", Play.Text("txtCarName"));
        Assert.False(Play.Shown("btnStart"));
    }

    [Fact]
    public void RewardedAdsGiveFreeCoinsAndNitro()
    {
        Play.Garage();
        Play.Do("click btnGetFree");
        // A rewarded ad adds 3000 coins to the starting 1000.
        Assert.Equal("4000", Play.Text("txtPlayerCoins"));
        Play.Do("click btnGetNos", "click btnGetFreeNos");
        Assert.Equal("6", Play.Text("ShopView/txtPlayerNos"));
        // Nitro goes from 3 to 6, and both the shop label and the garage label must show it.
        Assert.Equal("6", CarsView.Instance.txtPlayerNos.text);
        Assert.Equal("获取 3 氮气.", Message());
    }

    [Fact]
    public void StoreButtonsLeaveAllUnpaidUntilTheStoreCallsBack()
    {
        Play.Garage();
        // These clicks and the nitro click below all ask the store for paid items, yet the
        // following asserts expect nothing changed.
        Play.Do("click btnOpenShop", "click btnShopItem9", "click btnShowGift", "click btnGift2", "click btnCloseShop", "wait 0.5");
        Play.Do("click btnGetNos", "click btnNos2");
        Assert.Equal("5", Play.Text("ShopView/txtPlayerTickets"));
        Assert.Equal("3", Play.Text("ShopView/txtPlayerNos"));
        Assert.True(CarManager.Instance.cars[12].Locked);
        GameInterface store = GameInterface.gameInterface;
        // Each callback credits its product: 5 + 340 = 345 tickets and 3 + 75 = 78 nitro.
        store.Payed("340.diamonds");
        store.Payed("75.nos");
        store.Payed("gift2");
        store.Owed("gift1");
        store.Payed("removeads");
        Assert.Equal("345", Play.Text("ShopView/txtPlayerTickets"));
        Assert.Equal(78, PlayerManager.Instance.Nos);
        Assert.True(PlayerManager.Instance.Gift0 && PlayerManager.Instance.Gift1);
        // Clearing removeAds in memory only; after the restart it must be true again, read back
        // from saved state.
        AdsManager.removeAds = false;
        Play.Restart();
        Assert.True(AdsManager.removeAds);
        // cars[6] and cars[10] are unlocked after the restart, and the garage opens on Legend.
        Assert.False(CarManager.Instance.cars[6].Locked || CarManager.Instance.cars[10].Locked);
        ToGarage();
        Assert.Equal("Legend", Play.Text("txtCarName"));
        Assert.Equal("345", Play.Text("txtPlayerTickets"));
    }

    /// <summary>In test mode only submitScore leaves a trace; outside it every call turns the resume ad off.</summary>
    [Fact]
    public void RateShareLeaderboardAndAchievementButtonsReachGameManager()
    {
        Play.Garage();
        TextWriter err = Console.Error;
        StringWriter log = new StringWriter();
        // Console.Error is captured so the test-mode score report can be read. The finally block
        // restores it even if the click throws.
        Console.SetError(log);
        try
        {
            Play.Do("click btnRank");
        }
        finally
        {
            Console.SetError(err);
        }
        // In test mode the rank button reports a zero score to the error stream.
        Assert.Contains("submitScore:0", log.ToString());
        GameManager.bTestMode = false;
        try
        {
            foreach (string button in new[] { "btnRate", "btnShare", "btnRank", "btnLevel" })
            {
                // resumeAd is set before each click so that each button is shown to clear it on
                // its own.
                AdsManager.resumeAd = true;
                Play.Do("click " + button);
                Assert.False(AdsManager.resumeAd, button);
            }
        }
        finally
        {
            // bTestMode is restored so later tests run in test mode again.
            GameManager.bTestMode = true;
        }
    }

    [Fact]
    public void QuitAsksYesOrNoAndMoreDoesNot()
    {
        Play.Start();
        Play.Do("click btnMore");
        Assert.Equal("MORE", Play.Text("txtTitle"));
        // The MORE dialog shares its view with QUIT, but only QUIT offers yes and no.
        Assert.False(Play.Shown("btnYes"));
        Play.Do("click ShareView/btnClose", "click btnQuit");
        Assert.Equal("QUIT", Play.Text("txtTitle"));
        Play.Do("click btnNo");
        Assert.False(Play.Shown("txtTitle"));
        // No must close the dialog without asking to quit; only Yes sets QuitRequested.
        Assert.False(Engine.QuitRequested);
        Play.Do("click btnQuit", "click btnYes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void StartRunsTheTutorialUntilItIsDone()
    {
        Play.Start();
        // With the guide not yet done, start goes to the Guide scene instead of the garage.
        Play.Do("click btnStart", "wait 0.1");
        Assert.Equal("Guide", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CarListWrapsRoundAndTheChoiceIsKept()
    {
        Play.Garage();
        // Going back from the first car wraps to Legend, and two steps forward pass Rookie to
        // reach Sprinter.
        Play.Do("click btnPreCar", "wait 0.5");
        Assert.Equal("Legend", Play.Text("txtCarName"));
        Play.Do("click btnNextCar", "wait 0.5", "click btnNextCar", "wait 0.5");
        Assert.Equal("Sprinter", Play.Text("txtCarName"));
        Play.Restart();
        ToGarage();
        // The chosen car is saved and shown again after a restart.
        Assert.Equal("Sprinter", Play.Text("txtCarName"));
    }

    [Fact]
    public void DiamondCarsAreUpgradedWithDiamonds()
    {
        Play.Garage();
        // 5 + 5 = 10 tickets. The car takes 5 and the two upgrades take 2 each, leaving 1, while
        // coins stay at 1000.
        PlayerManager.Instance.AddTickets(5);
        Play.Do("click btnNextCar", "wait 0.5", "click btnNextCar", "wait 0.5", "click btnBuyCar", "click btnUp", "click btnUpSpeed", "click btnUpBrake");
        Assert.Equal("1", Play.Text("txtPlayerTickets"));
        Assert.Equal("1000", Play.Text("txtPlayerCoins"));
        Assert.Equal("Lv.2", Play.Text("txtLevelSpeed"));
        Play.Do("click btnUpFuel");
        Assert.Equal("没有足够的钻石", Message());
        Play.Restart();
        // The brake upgrade bought with tickets was saved.
        Assert.Equal(1, CarManager.Instance.cars[2].BrakeLevel);
    }
}
