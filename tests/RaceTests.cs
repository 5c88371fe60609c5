/*
 * Drives whole races end to end through Play. Each test starts at the garage on a fresh data
 * folder and starts a race on a map index with Play.Race, which returns once the countdown is
 * over. It then feeds command lines (click, down, up, tilt, drag, set, wait) that run frames, and
 * asserts on UI text, car state and the shared singletons holding progress and settings. Control
 * and Car read the live race, Finish runs frames until an end panel appears, and Results checks
 * the results panel. Tests that call Play.Restart reload the same data folder to check what was
 * saved.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Null until a race scene builds its controller; Play.Race waits for it to exist and report
    /// start before returning.
    /// </summary>
    static GameControll Control => GameMgr.Instance.gameControll;

    /// <summary>
    /// Read through Control on each use, so it follows a restarted race and throws a
    /// NullReferenceException outside one.
    /// </summary>
    static RCC_CarControllerV3 Car => Control.playerCarControll;

    /// <summary>
    /// Stops at whichever end panel shows first, imgOverSettle for results or imgUP; the caller
    /// asserts which one it expected. Play.Until fails the test once the given seconds of frames
    /// run out.
    /// </summary>
    static void Finish(float seconds)
    {
        Play.Until(() => Play.Shown("imgOverSettle") || Play.Shown("imgUP"), seconds);
    }

    /// <summary>
    /// A star is lit only when its image color equals Color.white exactly; stars0 to stars2 must be
    /// found, since a null from Commands.Find makes the GetComponent call throw.
    /// </summary>
    static bool StarLit(int i)
    {
        return Commands.Find("stars" + i).GetComponent<Image>().color == Color.white;
    }

    /// <summary>
    /// The coin text must equal the coins gained since coinsBefore: 1000 before and 1450 after
    /// gives 450. The time needs three two-digit groups, as in 01:23:45, and Engine must have
    /// recorded no exception.
    /// </summary>
    static void Results(string rank, int stars, int coinsBefore)
    {
        Assert.True(Play.Shown("imgOverSettle"));
        Assert.Equal(rank, Play.Text("txtRank"));
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Play.Text("txtTime"));
        Assert.Equal(PlayerManager.Instance.Coins - coinsBefore, int.Parse(Play.Text("txtCoins")));
        Assert.Equal(stars, Enumerable.Range(0, 3).Count(StarLit));
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void CountdownShowsThreeTwoOneThenStartsTheRace()
    {
        Play.Garage();
        // The clicks Play.Race makes for an amateur-tier track, issued directly so the countdown
        // can be watched from its first digit; no map is unlocked or chosen first.
        Play.Do("click btnNext", "wait 0.5", "click btnAmateur", "wait 0.5", "click btnPlay");
        Play.Until(() => Play.Shown("fonts0"), 10);
        // Each digit is its own object, fonts0 for 3 to fonts2 for 1, shown one at a time; the
        // pause button and race camera stay off until start.
        Assert.Equal("3", Play.Text("fonts0"));
        Assert.False(Play.Shown("btnPause"));
        Assert.False(RCC_Camera.Instance.cam.enabled);
        Play.Until(() => Play.Shown("fonts1"), 3);
        Assert.False(Play.Shown("fonts0"));
        Assert.Equal("2", Play.Text("fonts1"));
        Play.Do("wait 0.1");
        // A tenth of a second into the 2, the first UIStart image found is fully transparent.
        Assert.Equal(0, UnityEngine.Object.FindObjectsOfType<UIStart>()[0].image.color.a);
        Play.Until(() => Play.Shown("fonts2"), 3);
        Assert.Equal("1", Play.Text("fonts2"));
        // Start flips only after the 1, the moment Play.Race waits for.
        Assert.False(Control.start);
        Play.Until(() => Control.start, 3);
        // 1.5 s after start the timer reads 00: minutes, the best fields read 00: and 01:, and
        // every car, rivals included, is above speed 10.
        Play.Do("wait 1.5");
        Assert.Equal("00:", Play.Text("txtMinute"));
        Assert.Equal("00:", Play.Text("txtBestMinute"));
        Assert.Equal("01:", Play.Text("txtBestSecond"));
        Assert.True(Play.Shown("btnPause"));
        Assert.False(Play.Shown("fonts2"));
        Assert.True(RCC_Camera.Instance.cam.enabled);
        Assert.True(Car.CurrentSpeed > 10);
        Assert.True(UnityEngine.Object.FindObjectsOfType<RCC_CarControllerV3>().All(c => c.CurrentSpeed > 10));
    }

    [Fact]
    public void ClassicsRaceWithSixRivalsEndsOnResultsKeptOverARestart()
    {
        Play.Garage();
        int coins = PlayerManager.Instance.Coins;
        Play.Race(0);
        Assert.Equal("/7", Play.Text("txtCarsNum"));
        Finish(120);
        // A win gives rank 1, three lit stars and a rating prompt that btnClose dismisses.
        Results("1", 3, coins);
        Assert.True(Play.Shown("imgRate"));
        Play.Do("click btnClose");
        Assert.False(Play.Shown("imgRate"));
        Map map = MapManager.Instance.mapList[0];
        Assert.Equal(3, map.StarNum);
        Assert.False(MapManager.Instance.mapList[1].Locked);
        Assert.True(MapManager.Instance.mapList[2].Locked);
        // The saved best time is the minutes:seconds part of txtTime: 01:07:35 gives BestMinute 1
        // and BestSecond 7, formatted 01:07.
        Assert.Equal(Play.Text("txtTime").Substring(0, 5), map.BestMinute.ToString("00") + ":" + map.BestSecond.ToString("00"));
        int best = map.BestSecond, total = PlayerManager.Instance.Coins;
        // Restart keeps the data folder, so stars, best time, coins and the player's star total
        // must come back from what was saved.
        Play.Restart();
        map = MapManager.Instance.mapList[0];
        Assert.Equal(3, map.StarNum);
        Assert.Equal(best, map.BestSecond);
        Assert.Equal(total, PlayerManager.Instance.Coins);
        Assert.Equal(3, PlayerManager.Instance.Star);
        // The menu shows again after a restart, so btnStart is clicked here; Play.Garage would
        // begin on a new data folder.
        Play.Do("click btnStart", "wait 0.5");
        Play.Race(0);
        // The next race shows the saved best second, e.g. 7 as 07:.
        Assert.Equal(best.ToString("00") + ":", Play.Text("txtBestSecond"));
    }

    [Fact]
    public void LimitTimeRaceIsAloneAgainstThePassTimes()
    {
        Play.Garage();
        int coins = PlayerManager.Instance.Coins;
        Play.Race(1);
        // Map 1 has only the player's car, and its star thresholds are shown as fixed pass times.
        Assert.Equal("/1", Play.Text("txtCarsNum"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<RCC_CarControllerV3>());
        Assert.Equal("00:30:00", Play.Text("txtThreeStar"));
        Assert.Equal("00:40:00", Play.Text("txtTwoStar"));
        Assert.Equal("00:50:00", Play.Text("txtOneStar"));
        Finish(60);
        Results("1", 3, coins);
        Assert.Equal(3, MapManager.Instance.mapList[1].StarNum);
    }

    [Fact]
    public void OneVsOneRaceIsAgainstOneRival()
    {
        Play.Garage();
        int coins = PlayerManager.Instance.Coins;
        Play.Race(2);
        Assert.Equal("/2", Play.Text("txtCarsNum"));
        // Map 2 has exactly two car controllers: the player's and one rival's.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<RCC_CarControllerV3>().Length);
        Finish(120);
        Results("1", 3, coins);
        Assert.Equal(3, MapManager.Instance.mapList[2].StarNum);
    }

    [Fact]
    public void TestDriveRaceWithSixRivalsEndsOnResults()
    {
        Play.Garage();
        int coins = PlayerManager.Instance.Coins;
        Play.Race(3);
        Assert.Equal("/7", Play.Text("txtCarsNum"));
        Finish(120);
        Results("1", 3, coins);
        Assert.Equal(3, MapManager.Instance.mapList[3].StarNum);
    }

    [Fact]
    public void WeedOutRemovesTheLastCarEveryTwentySecondsUntilOneIsLeft()
    {
        Play.Garage();
        int coins = PlayerManager.Instance.Coins;
        Play.Race(4);
        Assert.Equal("/7", Play.Text("txtCarsNum"));
        // Times count from the start Play.Race returns at: at 15.1 s the elimination countdown
        // reads 5, and by 20.1 s one car is gone, leaving six controllers.
        Play.Do("wait 15.1");
        Assert.Equal("5", Play.Text("txtNexteltminationTime"));
        Play.Do("wait 5");
        Assert.Equal("/6", Play.Text("txtCarsNum"));
        Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<RCC_CarControllerV3>().Length);
        Play.Do("wait 20");
        Assert.Equal("/5", Play.Text("txtCarsNum"));
        Finish(90);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<RCC_CarControllerV3>());
        Results("1", 3, coins);
        // Going from seven cars to one takes six removals at 20 s each, 120 s, so the finish time
        // begins 02:00.
        Assert.StartsWith("02:00", Play.Text("txtTime"));
    }

    [Fact]
    public void SteeringFollowsTiltArrowsAndWheel()
    {
        Play.Garage();
        Play.Race(0);
        Play.Do("tilt 0.4", "wait 0.1");
        // A precision of 3 compares after rounding to three decimals; with the default control, a
        // tilt of 0.4 reads as steerInput 0.6.
        Assert.Equal(0.6f, Car.steerInput, 3);
        // Tilt is zeroed before the control type is changed from the pause settings; dropControl 1
        // gives steering buttons, and 2 the on-screen wheel.
        Play.Do("tilt 0", "click btnPause", "click btnShowSet", "set dropControl 1", "click btnCloseSet", "click btnResume");
        Play.Do("down btnSteerLeft", "wait 1");
        Assert.Equal(-1f, Car.steerInput, 3);
        Play.Do("up btnSteerLeft", "wait 1");
        // After release only being within 0.05 of zero is checked.
        Assert.True(Car.steerInput > -0.05f);
        Play.Do("click btnPause", "click btnShowSet", "set dropControl 2", "click btnCloseSet", "click btnResume");
        Play.Do("drag steeringWheel 100", "wait 0.1");
        // A drag of 100 gives 0.5, release returns to 0 within a tenth of a second, and the choice
        // is kept as ControlType 2.
        Assert.Equal(0.5f, Car.steerInput, 3);
        Play.Do("up steeringWheel", "wait 0.1");
        Assert.Equal(0f, Car.steerInput, 3);
        Assert.Equal(2, SetManager.Instance.ControlType);
    }

    [Fact]
    public void BrakeHoldsTheCarAndSteeringAboveFortyDrifts()
    {
        Play.Garage();
        Play.Race(0);
        // Holding brake from the standstill at the start keeps speed at 0 without drifting, even
        // with a 0.4 tilt.
        Play.Do("tilt 0.4", "down btnBrakeG", "wait 1");
        Assert.Equal(1f, Car.brakeInput);
        Assert.False(Car.drifting);
        Assert.Equal(0f, Car.CurrentSpeed);
        Play.Do("up btnBrakeG", "wait 3");
        Assert.Equal(0f, Car.brakeInput);
        Assert.True(Car.CurrentSpeed > 40);
        // Braking while steering above 40 drifts within 0.2 s, and the drift ends on release with
        // no wait after it.
        Play.Do("down btnBrakeG", "wait 0.2");
        Assert.True(Car.drifting);
        Play.Do("up btnBrakeG");
        Assert.False(Car.drifting);
        // With tilt at 0, braking slows the car by more than 40 in 2 s without drifting, and
        // releasing gains more than 20 in the next 2 s.
        Play.Do("tilt 0", "wait 3");
        float speed = Car.CurrentSpeed;
        Play.Do("down btnBrakeG", "wait 2");
        Assert.False(Car.drifting);
        Assert.True(Car.CurrentSpeed < speed - 40);
        speed = Car.CurrentSpeed;
        Play.Do("up btnBrakeG", "wait 2");
        Assert.True(Car.CurrentSpeed > speed + 20);
    }

    [Fact]
    public void NitroRunsFromTheGaugeThenFromBottlesThenOffersMore()
    {
        Play.Garage();
        Play.Race(0);
        Image fuel = PanelBase<GameInfoView>.Instance.imgFuel;
        RadialBlurEffect2 blur = RCC_Camera.Instance.cam.GetComponent<RadialBlurEffect2>();
        // Holding nitro draws on the gauge: after 1 s it is 85 to 95 percent full, with the
        // camera's radial blur on.
        Play.Do("down btnFullG", "wait 1");
        Assert.True(Car.useNOS);
        Assert.True(blur.enabled);
        Assert.InRange(fuel.fillAmount, 0.85f, 0.95f);
        // By 10.5 s of holding, the gauge is empty and nitro and blur are off.
        Play.Do("wait 9.5");
        Assert.False(Car.useNOS);
        Assert.False(blur.enabled);
        Assert.Equal(0f, fuel.fillAmount);
        // btnUseFull burns a bottle, lowering the count to 2 and updating txtNos.
        Play.Do("click btnUseFull", "wait 0.1");
        Assert.True(Car.useNOS);
        Assert.Equal(2, PlayerManager.Instance.Nos);
        Assert.Equal("X2", Play.Text("txtNos"));
        Play.Do("wait 10.5");
        // The count is zeroed directly so the next press opens the imgNos offer, which sets
        // Time.timeScale to 0.
        PlayerManager.Instance.Nos = 0;
        Play.Do("down btnFullG");
        Assert.True(Play.Shown("imgNos"));
        Assert.Equal(0f, Time.timeScale);
        // btnNos0 and btnNos2 leave the count at 0; the free offer adds 3, and resuming restores
        // timeScale 1.
        Play.Do("click btnNos0", "click btnNos2");
        Assert.Equal(0, PlayerManager.Instance.Nos);
        Play.Do("click btnGetFreeNos", "click btnNosResume");
        Assert.Equal(3, PlayerManager.Instance.Nos);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("X3", Play.Text("txtNos"));
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void PauseStopsTheRaceAndResumesRestartsOrLeaves()
    {
        Play.Garage();
        Play.Race(0);
        // Pausing at 2.1 s hides the pause button and freezes the car: five seconds of frames
        // leave its speed unchanged, and the timer still reads 02: on resume.
        Play.Do("wait 2.1", "click btnPause");
        Assert.True(Play.Shown("imgPause"));
        Assert.False(Play.Shown("btnPause"));
        float speed = Car.CurrentSpeed;
        Play.Do("wait 5");
        Assert.Equal(speed, Car.CurrentSpeed);
        Play.Do("click btnResume");
        Assert.Equal("02:", Play.Text("txtSecond"));
        Play.Do("wait 1");
        Assert.False(Play.Shown("imgPause"));
        Assert.True(Car.CurrentSpeed > speed);
        // Restarting from pause clears start and replays the countdown, so the timer is back at
        // 00:.
        Play.Do("click btnPause", "click btnRestart", "wait 0.1");
        Assert.False(Control.start);
        Play.Until(() => Control.start, 10);
        Assert.Equal("00:", Play.Text("txtSecond"));
        // Leaving to the menu loads the Garage with time scale back at 1.
        Play.Do("click btnPause", "click btnMenu", "wait 0.5");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void PauseSettingsKeepSoundBlurCameraAndVolumesAndGiveFreeNitro()
    {
        Play.Garage();
        // Sound is muted from the garage settings first, so the pause settings must already show
        // Off.
        Play.Do("click btnSet", "click btnSound", "click btnClose");
        Play.Race(0);
        Play.Do("click btnPause", "click btnShowSet");
        Assert.True(Play.Shown("imgSet"));
        Assert.Equal("Off", Play.Text("txtSound"));
        Assert.Equal("On", Play.Text("txtBlur"));
        Play.Do("click btnSound");
        Assert.Equal("On", Play.Text("txtSound"));
        Assert.False(SetManager.Instance.SoundMute);
        // Camera choice and volumes take effect after btnCloseSet; camera choice 1 gives FPS mode.
        Play.Do("click btnSound", "click btnBlur", "set dropCamera 1", "set musicSlider 0.3", "set soundSlider 0.6");
        Assert.Equal("Off", Play.Text("txtSound"));
        Assert.True(SetManager.Instance.SoundMute);
        Assert.Equal("Off", Play.Text("txtBlur"));
        Assert.False(SetManager.Instance.Blur);
        Play.Do("click btnCloseSet");
        Assert.Equal(RCC_Camera.CameraMode.FPS, RCC_Camera.Instance.cameraMode);
        Assert.Equal(0.3f, SetManager.Instance.MusicVolume);
        Assert.Equal(0.6f, SetManager.Instance.SoundVolume);
        Assert.True(Play.Shown("imgPause"));
        // The pause menu's free nitro brings the count to 6, and the race text shows X6.
        Play.Do("click btnGetFreeNosP");
        Assert.Equal(6, PlayerManager.Instance.Nos);
        Assert.Equal("X6", PanelBase<GameInfoView>.Instance.txtNos.text);
        Play.Do("click btnResume");
        // With sound off, the music source at 0.3 must be muted or not playing.
        AudioSource music = SoundManager.Instance.musicAudioCSource;
        Assert.Equal(0.3f, music.volume);
        Assert.True(music.mute || !music.isPlaying);
        // Restart reloads settings from the same data folder, so all four choices must persist.
        Play.Restart();
        Assert.True(SetManager.Instance.SoundMute);
        Assert.False(SetManager.Instance.Blur);
        Assert.Equal(1, SetManager.Instance.CameraType);
        Assert.Equal(0.3f, SetManager.Instance.MusicVolume);
    }

    [Fact]
    public void CameraButtonCyclesTheCameraModes()
    {
        Play.Garage();
        Play.Race(0);
        // Races start in TPS; each btnCamera click moves on one mode, and WHEEL wraps back to TPS.
        Assert.Equal(RCC_Camera.CameraMode.TPS, RCC_Camera.Instance.cameraMode);
        Play.Do("click btnCamera");
        Assert.Equal(RCC_Camera.CameraMode.FPS, RCC_Camera.Instance.cameraMode);
        Play.Do("click btnCamera");
        Assert.Equal(RCC_Camera.CameraMode.WHEEL, RCC_Camera.Instance.cameraMode);
        Play.Do("click btnCamera");
        Assert.Equal(RCC_Camera.CameraMode.TPS, RCC_Camera.Instance.cameraMode);
    }

    [Fact]
    public void ResultsButtonsWorkAfterAWeedOutLostByBeingLast()
    {
        Play.Garage();
        Play.Race(4);
        // Holding brake from the start ends the race on imgUP within 21 s, with all seven
        // controllers still present.
        Play.Do("down btnBrakeG");
        Finish(21);
        Assert.True(Play.Shown("imgUP"));
        Assert.Equal(7, UnityEngine.Object.FindObjectsOfType<RCC_CarControllerV3>().Length);
        int nos = PlayerManager.Instance.Nos, coins = PlayerManager.Instance.Coins;
        foreach (string b in new[] { "btnRate", "btnShare", "btnRank", "btnLevel", "btnGame1", "btnGame2" })
        {
            // Commands answers each of these buttons with clicked and its name, e.g. clicked
            // btnRate.
            Assert.Equal("clicked " + b, Play.Do("click " + b));
        }
        // Free nitro adds 3 bottles and free coins 3000; the lost race leaves map 4's best time at
        // 0.
        Play.Do("click btnGetFreeNos", "click btnGetFreeCoins");
        Assert.Equal(nos + 3, PlayerManager.Instance.Nos);
        Assert.Equal(coins + 3000, PlayerManager.Instance.Coins);
        Assert.Equal(0, MapManager.Instance.mapList[4].BestSecond);
        Play.Do("click btnCloseUp");
        Assert.False(Play.Shown("imgUP"));
        Assert.True(Play.Shown("btnNext"));
        // A restart from this screen replays the countdown; a second loss then leads through the
        // gift button to the Garage with imgSpecial shown.
        Play.Do("click btnRestart", "wait 0.1");
        Play.Until(() => Control.start, 10);
        Play.Do("down btnBrakeG");
        Finish(21);
        Play.Do("click btnGarageGift", "wait 0.5");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.True(Play.Shown("imgSpecial"));
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void LostClassicsRaceShowsFinishWithoutStars()
    {
        Play.Garage();
        Play.Race(0);
        Play.Do("down btnBrakeG", "wait 10", "up btnBrakeG");
        Finish(120);
        Assert.True(Play.Shown("imgUP"));
        Assert.False(Play.Shown("imgOverSettle"));
        // The player's car is the RCC_AICarController tagged Player; finishing 7th gives no stars
        // to the map or the player.
        Assert.Equal(7, UnityEngine.Object.FindObjectsOfType<RCC_AICarController>().First(c => c.CompareTag("Player")).rank);
        Assert.Equal(0, MapManager.Instance.mapList[0].StarNum);
        Assert.Equal(0, PlayerManager.Instance.Star);
        Play.Do("click btnGarageNextCar", "wait 0.5");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        // btnGarageNextCar selects cars[1] and opens the cars panel.
        Assert.Same(CarManager.Instance.cars[1], CarManager.Instance.currentCar);
        Assert.True(PanelBase<CarsView>.Instance.UIGameObject.activeSelf);
    }

    [Fact]
    public void RestartedLimitTimeOverThePassTimeGivesNoStarAndKeepsTheBestTime()
    {
        Play.Garage();
        Play.Race(1);
        Finish(60);
        Map map = MapManager.Instance.mapList[1];
        // The first finish sets the best time; its text is kept to compare after the slower run.
        string best = Play.Text("txtTime");
        Play.Do("click btnRestart", "wait 0.1");
        Assert.False(Play.Shown("imgOverSettle"));
        Play.Until(() => Control.start, 10);
        int coins = PlayerManager.Instance.Coins;
        // Braking for 35 s makes the second run end on imgUP, yet coins still rise.
        Play.Do("down btnBrakeG", "wait 35", "up btnBrakeG");
        Finish(60);
        Assert.True(Play.Shown("imgUP"));
        Assert.False(Play.Shown("imgOverSettle"));
        Assert.True(PlayerManager.Instance.Coins > coins);
        Assert.Equal(3, map.StarNum);
        // The first run's stars and best time stay: 00:28:40 formats to 00:28 from BestMinute and
        // BestSecond.
        Assert.Equal(best.Substring(0, 5), map.BestMinute.ToString("00") + ":" + map.BestSecond.ToString("00"));
        Play.Do("click btnGarageUpCar", "wait 0.5");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        // btnGarageUpCar keeps cars[0] selected and opens the cars panel.
        Assert.Same(CarManager.Instance.cars[0], CarManager.Instance.currentCar);
        Assert.True(PanelBase<CarsView>.Instance.UIGameObject.activeSelf);
    }

    [Fact]
    public void RanksFollowTheCarsProgress()
    {
        Play.Garage();
        Play.Race(0);
        Play.Do("wait 0.5");
        RCC_AICarController[] cars = UnityEngine.Object.FindObjectsOfType<RCC_AICarController>();
        // Half a second in, the ranks are 1 to 7 with no duplicates, and the player is 7th.
        Assert.Equal(Enumerable.Range(1, 7), cars.Select(c => c.rank).OrderBy(r => r));
        Assert.Equal("7", Play.Text("txtRank"));
        Play.Until(() => Play.Text("txtRank") == "1", 30);
        RCC_AICarController player = cars.First(c => c.CompareTag("Player"));
        Assert.True(cars.All(c => c == player || c.distance < player.distance));
        // Sorting by rank must give distances in descending order, so rank 1 holds the largest
        // distance.
        Assert.True(cars.OrderBy(c => c.rank).Select(c => c.distance).SequenceEqual(cars.Select(c => c.distance).OrderByDescending(d => d)));
    }
}
