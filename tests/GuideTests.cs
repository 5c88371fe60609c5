/*
 * Plays the tutorial scene with each control scheme and checks every hint in turn. Each hint stops
 * time, only the control it teaches accepts input, and using that control resumes play. ToChoice
 * must run first to reach the choice of controls. NextHint polls until Time.timeScale reaches
 * zero, so each step waits for the next pause. Finish checks the result panel, the saved guide
 * flag and that no exception was raised. Car, Distance and Fuel read the player car, its distance
 * from the AI controller and the fuel bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GuideTests
{
    static RCC_CarControllerV3 Car => GameMgr.Instance.gameControll.playerCarControll;

    static float Distance => Car.GetComponent<RCC_AICarController>().distance;

    static float Fuel => PanelBase<GameInfoView>.Instance.imgFuel.fillAmount;

    internal static void ToChoice()
    {
        Play.Start();
        Play.Do("click btnStart", "wait 0.5");
        Assert.Equal("Guide", SceneManager.GetActiveScene().name);
        // Polls with a limit of 20 until the arrow choice appears; the tilt choice must be shown
        // beside it and the fuel bar must start empty.
        Play.Until(() => Play.Shown("btnA"), 20);
        Assert.True(Play.Shown("btnG"));
        Assert.Equal(0, Fuel);
    }

    /// <summary>
    /// Runs until the next hint stops play; returns its text.
    /// </summary>
    static string NextHint()
    {
        // A hint pauses play by setting timeScale to 0, so polling for that pause finds the next
        // hint.
        Play.Until(() => Time.timeScale == 0, 60);
        return Play.Text("desBox/txtDes");
    }

    static void FillAtPickups()
    {
        Play.Until(() => Fuel > 0, 60);
        // Pickups partly fill the bar, to between 0.5 and 0.7, without pausing. The nitro hint
        // then brings it to exactly 1.
        Assert.InRange(Fuel, 0.5f, 0.7f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Tap to use Nitro sprint", NextHint());
        Assert.Equal(1, Fuel);
    }

    static void Finish()
    {
        Play.Until(() => Play.Shown("imgOverSettle"), 120);
        foreach (Image star in PanelBase<OverView>.Instance.stars)
        {
            // A white star counts as earned, so all of them must be white.
            Assert.Equal(Color.white, star.color);
        }
        Assert.True(PlayerManager.Instance.GuideEd);
        Assert.Null(Engine.LastException);
    }

    [Fact]
    public void ArrowsLeadToThreeStarsAndTheGarage()
    {
        ToChoice();
        Play.Do("click btnA");
        Assert.Equal("顶部控制方向", NextHint());
        Assert.True(Play.Shown("imgHandLeft"));
        // While the first hint is up, the nitro button refuses input, and the unchanged distance
        // over a second shows the car is held still.
        Assert.Equal("btnFullA1 takes no input now", Play.Do("click btnFullA1"));
        float waiting = Distance;
        Play.Do("wait 1");
        Assert.Equal(waiting, Distance);

        // Pressing the taught steering button resumes play, hides the hint and gives a negative
        // steer input.
        Play.Do("down btnSteerLeft", "wait 0.3");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("desBox"));
        Assert.True(Car.steerInput < 0);
        Play.Do("up btnSteerLeft");

        FillAtPickups();
        // During the nitro hint steering is refused. The first nitro click resumes play, and an
        // immediate second click is refused until the next hint.
        Assert.Equal("btnSteerLeft takes no input now", Play.Do("down btnSteerLeft"));
        Play.Do("click btnFullA1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("btnFullA1 takes no input now", Play.Do("click btnFullA1"));
        Assert.Equal("再次点击使用", NextHint());
        Play.Do("click btnFullA1");
        Assert.True(Car.useNOS);

        Assert.Equal("轻按以制动或重新制动", NextHint());
        // The brake hint must come at a distance between 430 and 460.
        Assert.InRange(Distance, 430, 460);
        Play.Do("click btnBrakeA1");
        Assert.Equal(1, Time.timeScale);
        // A tap resumes play but leaves no brake held.
        Assert.Equal(0, Car.brakeInput);

        Assert.Equal("轻轻握住方向盘和制动器以完成漂移", NextHint());
        // The drift hint comes between 680 and 710. Holding steer and brake together must start a
        // drift and resume play.
        Assert.InRange(Distance, 680, 710);
        Play.Do("down btnSteerLeft", "down btnBrakeA1");
        Assert.True(Car.drifting);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("desBox"));
        Play.Do("up btnSteerLeft", "up btnBrakeA1");

        Finish();
        Play.Do("click btnNext", "wait 0.5");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        // After the guide the garage opens on the special offer, and closing it shows the car
        // view.
        Assert.True(Play.Shown("imgSpecial"));
        Play.Do("click imgSpecial/btnClose");
        Assert.True(PanelBase<CarsView>.Instance.UIGameObject.activeSelf);
        Play.Restart();
        Assert.True(PlayerManager.Instance.GuideEd);
        // Once GuideEd is saved, start leads straight to the garage.
        Play.Do("click btnStart", "wait 0.5");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);
        Assert.True(PanelBase<CarsView>.Instance.UIGameObject.activeSelf);
    }

    [Fact]
    public void TiltLeadsToThreeStars()
    {
        ToChoice();
        Play.Do("click btnG");
        Assert.Equal("控制方向的倾斜装置", NextHint());
        // Tilt held for 0.3 s still leaves play paused; after another 0.3 s play resumes, so the
        // tilt must be held for a while.
        Play.Do("tilt 0.4", "wait 0.3");
        Assert.Equal(0, Time.timeScale);
        Play.Do("wait 0.3");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("desBox"));

        FillAtPickups();
        Play.Do("click btnFullG");
        Assert.Equal("再次点击使用", NextHint());
        Play.Do("click btnFullG");
        Assert.Equal("轻按以制动或重新制动", NextHint());
        Play.Do("click btnBrakeG");
        Assert.Equal(1, Time.timeScale);

        Assert.Equal("倾斜装置并轻轻制动以完成漂移", NextHint());
        Play.Do("down btnBrakeG");
        Assert.True(Car.drifting);
        // The drift keeps going for a second without pausing play or showing a hint again.
        Play.Do("wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("desBox"));
        Play.Do("up btnBrakeG");

        Finish();
    }
}
