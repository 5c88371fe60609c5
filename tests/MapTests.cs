/*
 * Checks the track menu reached from the garage. It covers tier stars and unlock prices, paying to
 * unlock a tier, track entries and their details, car limits, stepping back, and the nitro offer
 * and loading bar before a race. Entries are clicked by sending pointer-click events straight to
 * the container's children. Tier opens the tier list and then a named tier. LaterLaunch restarts
 * the game and presses start, so stars, unlocks and choices can be checked as saved state. Several
 * tests set stars or locks on MapManager data before opening the menu, so the view builds from
 * those values.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    static MapView View => PanelBase<MapView>.Instance;

    static MapSelelct Entry(int i)
    {
        return View.mapContainer.GetChild(i).GetComponent<MapSelelct>();
    }

    static void ClickEntry(int i)
    {
        // The entry gets the same pointer-click handler a tap would reach, and the wait lets the
        // view react.
        ExecuteEvents.Execute(View.mapContainer.GetChild(i).gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
        Play.Do("wait 0.5");
    }

    static void Tier(string tier)
    {
        Play.Do("click btnNext", "wait 0.5", "click " + tier, "wait 0.5");
    }

    static void LaterLaunch()
    {
        Play.Restart();
        Play.Do("click btnStart", "wait 0.5");
    }

    [Fact]
    public void TierListShowsStarsAndLockedTiersUnlockButtons()
    {
        Play.Garage();
        MapManager.Instance.mapList[0].StarNum = 2;
        Play.Do("click btnNext", "wait 0.5");
        // The star count for a tier is shown out of 15, so map 0 with 2 stars reads "2/15".
        Assert.Equal("2/15", Play.Text("txtstarAmateur"));
        Assert.Equal("0/15", Play.Text("txtstarClassic"));
        Assert.False(Play.Shown("btnUnLockedAmateur"));
        // The tier already open has no unlock button. Locked tiers show their ticket price, here
        // 12 for Urban and 75 for Classic.
        Assert.Equal("12", Play.Text("btnUnLockedUrban/txtUnLockedUrban"));
        Assert.Equal("75", Play.Text("btnUnLockedClassic/txtUnLockedClassic"));
    }

    [Fact]
    public void UnlockingATierChargesDiamondsOrOpensTheShop()
    {
        Play.Garage();
        Play.Do("click btnNext", "wait 0.5", "click btnUnLockedUrban", "wait 0.1");
        // With only 5 tickets the 12-ticket unlock is refused, the message shows and the shop
        // opens; Urban stays locked.
        Assert.Equal("没有足够的钻石", Play.Text("txt"));
        Assert.True(Play.Shown("imgNomal"));
        Assert.True(PlayerManager.Instance.UrbanLocked);
        PlayerManager.Instance.AddTickets(145);
        Play.Do("click btnCloseShop", "wait 0.5", "click btnNext", "wait 0.5", "click btnUnLockedProfe", "wait 0.5");
        // 5 + 145 = 150 tickets, and the Professional tier costs 100, leaving 50.
        Assert.Equal(50, PlayerManager.Instance.Tickets);
        Assert.Equal("50", Play.Text("txtPlayerTickets"));
        Assert.False(PlayerManager.Instance.ProfessionalLocked);
        Assert.False(View.btnUnLockedProfe.gameObject.activeSelf);
        Assert.True(View.btnUnLockedUrban.gameObject.activeSelf);
        Assert.Equal(5, View.mapContainer.childCount);
        // Unlocking opens the tier's five tracks with the first one selected and playable, and the
        // second one locked.
        Assert.Same(MapManager.Instance.Professional[0], MapManager.Instance.currentMap);
        Assert.False(Entry(0).Locked.gameObject.activeSelf);
        Assert.True(Entry(1).Locked.gameObject.activeSelf);
        Assert.True(View.btnPlay.interactable);
    }

    [Fact]
    public void TrackListShowsModeStarsLockAndNeededStars()
    {
        Play.Garage();
        MapManager.Instance.mapList[0].StarNum = 1;
        Tier("btnAmateur");
        Assert.Equal(5, View.mapContainer.childCount);
        // Entries alternate mode names, as the first two show.
        Assert.Equal("Classic", Entry(0).modeName.text);
        Assert.Equal("Time limit", Entry(1).modeName.text);
        Assert.Equal(Color.white, Entry(0).stars[0].color);
        // With StarNum 1, only the first star is white.
        Assert.NotEqual(Color.white, Entry(0).stars[1].color);
        Assert.False(Entry(0).Locked.gameObject.activeSelf);
        Assert.True(Entry(1).Locked.gameObject.activeSelf);
        Assert.True(Entry(1).txtNeedStar.gameObject.activeInHierarchy);
        // A locked entry shows how many stars it needs, here 2.
        Assert.Equal("2", Entry(1).txtNeedStar.text);
    }

    [Fact]
    public void ClickingATrackShowsItsDetailsAndPlayOnlyForAFittingCar()
    {
        Play.Garage();
        Map testDrive = MapManager.Instance.mapList[3];
        testDrive.Locked = false;
        testDrive.BestMinute = 1;
        testDrive.BestSecond = 5;
        testDrive.BestMillisecond = 25;
        Tier("btnAmateur");
        ClickEntry(3);
        Assert.Same(testDrive, MapManager.Instance.currentMap);
        // The best time is shown as two-digit minutes, seconds and milliseconds, so 1, 5 and 25
        // read "01:05:25".
        Assert.Equal("01:05:25", Play.Text("txtBestTime"));
        Assert.Equal("Class C", Play.Text("txtLimitCar"));
        Assert.Equal("Win the test drive", Play.Text("txtMapDes"));
        Assert.True(View.btnPlay.interactable);
        CarManager.Instance.currentCar = CarManager.Instance.cars[3];
        ClickEntry(3);
        // With cars[3] as the current car, the Class C track can be selected but not played.
        Assert.False(View.btnPlay.interactable);
        ClickEntry(4);
        // Clicking entry 4 leaves the test drive as the current map.
        Assert.Same(testDrive, MapManager.Instance.currentMap);
        ClickEntry(0);
        // The first track takes any car, so play is enabled again even with cars[3].
        Assert.Equal("Any car", Play.Text("txtLimitCar"));
        Assert.True(View.btnPlay.interactable);
    }

    [Fact]
    public void BackStepsFromTracksToTiersToGarage()
    {
        Play.Garage();
        Tier("btnAmateur");
        Play.Do("click btnBack", "wait 0.5");
        Assert.True(Play.Shown("btnAmateur"));
        // The first back goes from tracks to tiers; the second leaves the menu and shows the
        // garage car container again.
        Assert.False(Play.Shown("btnPlay"));
        Play.Do("click btnBack", "wait 0.5");
        Assert.False(View.UIGameObject.activeSelf);
        Assert.True(Play.Shown("btnNext"));
        Assert.True(View.carContatiner.activeSelf);
    }

    [Fact]
    public void FirstPlayLoadsAtOnceAndLaterOnesOfferNitroFirst()
    {
        Play.Garage();
        Tier("btnAmateur");
        Play.Do("click btnPlay", "wait 0.1");
        // On the first play, loading starts with no nitro offer; after a later launch the offer
        // comes first, and cancel still goes on to loading.
        Assert.False(Play.Shown("imgShowAdGetNos"));
        Assert.True(View.Load.activeSelf);
        LaterLaunch();
        Tier("btnAmateur");
        Play.Do("click btnPlay", "wait 0.1");
        Assert.True(Play.Shown("imgShowAdGetNos"));
        Assert.False(View.Load.activeSelf);
        Play.Do("click btnCancel", "wait 0.1");
        Assert.True(View.Load.activeSelf);
    }

    [Theory]
    [InlineData("btnOk", 3)]
    [InlineData("btnClose", 0)]
    public void NitroOfferLoadsTheRaceWithOrWithoutNitro(string button, int nitro)
    {
        Play.Garage();
        // IsPlayedGame is set directly, so the nitro offer shows without a relaunch.
        PlayerManager.Instance.IsPlayedGame = true;
        int nos = PlayerManager.Instance.Nos;
        Tier("btnAmateur");
        Play.Do("click btnPlay", "wait 0.1", "click " + button, "wait 0.1");
        // Ok grants 3 nitro and close grants none, and both go on to loading.
        Assert.Equal(nos + nitro, PlayerManager.Instance.Nos);
        Assert.True(View.Load.activeSelf);
    }

    [Fact]
    public void LoadingBarFillsThenTheTracksSceneIsActive()
    {
        Play.Garage();
        MapManager.Instance.mapList[1].Locked = false;
        Tier("btnAmateur");
        ClickEntry(1);
        Image bar = View.Load.GetComponent<LoadImg>().imgload;
        Play.Do("click btnPlay");
        float fill = 0;
        Play.Until(() =>
        {
            // The bar belongs to the garage scene. A Unity object compares equal to null once it
            // is destroyed, so the check stops reading it after the scene unloads.
            if (bar != null)
            {
                fill = Math.Max(fill, bar.fillAmount);
            }
            return SceneManager.GetActiveScene().name != "Garage";
        }, 10);
        // The highest fill seen must reach 1 before the active scene switches to the one named
        // "1".
        Assert.Equal(1f, fill);
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void SavedStarsOpenTracksAndTiersOnTheNextLaunch()
    {
        Play.Garage();
        for (int i = 0; i < 4; i++)
        {
            MapManager.Instance.mapList[i].StarNum = 3;
        }
        // Star changes alone unlock nothing in the running session; after the relaunch maps 4 and
        // 5 and the Urban tier are open, while map 6 and the Club tier stay locked.
        Assert.True(MapManager.Instance.mapList[5].Locked);
        LaterLaunch();
        Assert.False(MapManager.Instance.mapList[4].Locked);
        Assert.False(MapManager.Instance.mapList[5].Locked);
        Assert.True(MapManager.Instance.mapList[6].Locked);
        Assert.False(PlayerManager.Instance.UrbanLocked);
        Assert.True(PlayerManager.Instance.ClubLocked);
    }

    [Fact]
    public void StarsWonInARaceOpenTracksAndTiers()
    {
        Play.Garage();
        for (int i = 1; i < 4; i++)
        {
            MapManager.Instance.mapList[i].StarNum = 3;
        }
        Play.Race(0);
        Play.Until(() => Play.Shown("imgOverSettle") || Play.Shown("imgUP"), 120);
        // Maps 1 to 3 already have three stars each. Winning three on map 0 in the race unlocks
        // map 5 and Urban right away, with no relaunch.
        Assert.Equal(3, MapManager.Instance.mapList[0].StarNum);
        Assert.False(MapManager.Instance.mapList[5].Locked);
        Assert.True(MapManager.Instance.mapList[6].Locked);
        Assert.False(PlayerManager.Instance.UrbanLocked);
        Assert.True(PlayerManager.Instance.ClubLocked);
    }

    [Fact]
    public void TheChosenTrackIsWhereTheNextLaunchStarts()
    {
        Play.Garage();
        MapManager.Instance.mapList[2].Locked = false;
        Tier("btnAmateur");
        ClickEntry(2);
        LaterLaunch();
        Tier("btnAmateur");
        // The saved choice reopens the tier on the map 2 track. Opening Club selects its first
        // track, and that choice also survives a relaunch.
        Assert.Equal("Beat your rival", Play.Text("txtMapDes"));
        Play.Do("click btnBack", "wait 0.5", "click btnClub", "wait 0.5");
        Assert.Same(MapManager.Instance.Club[0], MapManager.Instance.currentMap);
        LaterLaunch();
        Assert.Same(MapManager.Instance.Club[0], MapManager.Instance.currentMap);
    }

    [Fact]
    public void LimitTextFlashesOnlyWhileTheCurrentCarIsLocked()
    {
        Play.Garage();
        Tier("btnAmateur");
        Text limit = View.txtLimitCar;
        Color own = limit.color;
        CarManager.Instance.currentCar = CarManager.Instance.cars[1];
        ClickEntry(0);
        bool red = false, back = false;
        Play.Until(() =>
        {
            // The text must turn red and then return to its own colour within the limit of 2.
            red |= limit.color == Color.red;
            back |= red && limit.color == own;
            return back;
        }, 2);
        CarManager.Instance.currentCar = CarManager.Instance.cars[0];
        ClickEntry(0);
        // With an unlocked car the colour is checked on each of 60 single-step frames and must
        // never change.
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame(Commands.Step);
            Assert.Equal(own, limit.color);
        }
    }
}
