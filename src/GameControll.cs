using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the race modes. GamePlay builds one with CreateControl and calls GameStart, InitPlayer
/// and LoadMaps; GameMgr.GameStart starts the race (GameRacing), GameMgr.GameUpdate drives the
/// clock and the nitro each fixed step, and GamePlay.LateUpdate calls LateUpdate every frame.
/// </summary>
public abstract class GameControll
{
    public bool start;
    public int star;
    /// <summary>
    /// Every car of the race, the player's first.
    /// </summary>
    protected List<RCC_AICarController> cars;
    public RCC_CarControllerV3 playerCarControll;
    protected RCC_AICarController playerAICarControll;
    protected RCC_AIWaypointsContainer PlayerAiWay;
    protected RadialBlurEffect2 rbe;
    /// <summary>
    /// Nitro left in the gauge, in seconds; the gauge is full at the car's CurrentFuel.
    /// </summary>
    protected float fullTime;
    /// <summary>
    /// The race clock; millisecond is the fraction of the current second (0..1).
    /// </summary>
    protected int minute, second;
    protected float millisecond;
    protected int weedOutTimer;
    protected float txtUpdateTimer;
    protected string mm = "00";
    protected string m = ":";
    /// <summary>
    /// True while the track has no best time yet; the best-time texts then follow the race clock.
    /// </summary>
    protected bool mapFirst;
    protected float flyTime;
    protected float safeTime;
    protected float NosTime;
    /// <summary>
    /// True while the nitro runs; set by UseFullInGame/UseFullInGuide, cleared when the gauge is
    /// empty or the race ends.
    /// </summary>
    protected bool useFull;
    private bool niXing;

    public static GameControll CreateControl(bool guideScene, GameMode mode)
    {
        if (guideScene)
        {
            return new GC_Guide();
        }
        switch (mode)
        {
            case GameMode.LimitTime:
                return new GC_LimitTime();
            case GameMode.OneVsOne:
                return new GC_OneVsOne();
            case GameMode.TestDrive:
                return new GC_TestDrive();
            case GameMode.WeedOut:
                return new GC_WeedOut();
            default:
                return new GC_Classics();
        }
    }

    /// <summary>
    /// Spawns the player's car at the level's playerSpawnPoint and the track's aiNum AI cars at
    /// aiSpawnPoint[0..aiNum-1] (so aiSpawnPoint must hold at least aiNum points). AI car i drives
    /// points[i % points.Length], the player points[0]. All controllers stay off until GameRacing.
    /// </summary>
    public virtual void GameStart(RCC_AIWaypointsContainer[] points, Transform[] aiSpawnPoint)
    {
        Level level = GamePlay.Instance.currentLevel;
        PlayerAiWay = points[0];
        cars = new List<RCC_AICarController>();

        GameObject playerCar = GameObject.Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.id].gameObject, level.playerSpawnPoint.position, level.playerSpawnPoint.rotation);
        playerCar.tag = Tag.Player;
        playerCarControll = playerCar.GetComponent<RCC_CarControllerV3>();
        playerAICarControll = playerCar.GetComponent<RCC_AICarController>();
        SetWay(playerAICarControll, points[0]);
        cars.Add(playerAICarControll);
        playerCarControll.enabled = false;
        playerAICarControll.enabled = false;
        playerCarControll.rigid.isKinematic = false;

        GameObject[] aiCars = GameContext.gameContext.AICars;
        int aiNum = MapManager.Instance.currentMap.aiNum;
        for (int i = 0; i < aiNum; i++)
        {
            GameObject aiCar = GameObject.Instantiate(aiCars[i % aiCars.Length], aiSpawnPoint[i].position, aiSpawnPoint[i].rotation);
            aiCar.tag = Tag.AI;
            RCC_CarControllerV3 carControll = aiCar.GetComponent<RCC_CarControllerV3>();
            RCC_AICarController aiControll = aiCar.GetComponent<RCC_AICarController>();
            SetWay(aiControll, points[i % points.Length]);
            cars.Add(aiControll);
            carControll.AIController = true;
            carControll.enabled = false;
            aiControll.enabled = false;
            carControll.rigid.isKinematic = false;
        }

        rbe = RCC_Camera.Instance.cam.GetComponent<RadialBlurEffect2>();
    }

    private void SetWay(RCC_AICarController ai, RCC_AIWaypointsContainer way)
    {
        Level level = GamePlay.Instance.currentLevel;
        ai.waypointsContainer = way;
        ai.currentRankWaypoint = level.currentRankWayPoint;
        ai.SetRankWayPoint(GamePlay.Instance.rankWay, level.isForward, level.startRank, level.endRank,
                           level.startRank, level.currentRankWayPoint, level.lapOutStart);
    }

    /// <summary>
    /// The current car's values go to the player's controller, the track's AI values to the AI
    /// cars; the nitro gauge starts full and the info panel shows the track.
    /// </summary>
    public void InitPlayer()
    {
        Car car = CarManager.Instance.currentCar;
        Map map = MapManager.Instance.currentMap;
        playerCarControll.maxspeed = car.CurrentMaxSpeed;
        playerCarControll.engineTorque = car.CurrentAcc;
        playerCarControll.brakeTorque = car.CurrentBrake;

        for (int i = 0; i < cars.Count; i++)
        {
            if (cars[i] != playerAICarControll)
            {
                RCC_CarControllerV3 carControll = cars[i].GetComponent<RCC_CarControllerV3>();
                carControll.maxspeed = map.aiMaxSpeed;
                carControll.engineTorque = map.aiAcc;
            }
        }

        fullTime = car.CurrentFuel;
        PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / car.CurrentFuel;
        PanelBase<GameInfoView>.Instance.Show(map.BestMinute, map.BestSecond, map.BestMillisecond, 1, cars.Count, map.lap);
        PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
        PanelBase<GameInfoView>.Instance.txtMinute.text = minute.ToString(mm) + m;
        PanelBase<GameInfoView>.Instance.txtSecond.text = second.ToString(mm) + m;
        PanelBase<GameInfoView>.Instance.txtMilliSecond.text = 0.ToString(mm);
        mapFirst = map.BestMinute == 0 && map.BestSecond == 0 && map.BestMillisecond == 0;
    }

    public virtual void LoadMaps()
    {
        PoolManager.Instance.InitAllPool();
        ResManager.Instance.UnLoadAll();
        PanelBase<PauseView>.Instance.SetCamera();
        InputSystem.Instance.carController = playerCarControll;

        RCC_Camera.Instance.playerCar = playerCarControll.transform;
        RCC_Camera.Instance.GetPlayerCar();

        PanelBase<GameView>.Instance.InitInGameScene();
        PanelBase<PauseView>.Instance.SetController();
    }

    /// <summary>
    /// The race starts: every car drives (the AI cars by their AI), the player's gas is on, the
    /// RCC camera (off since GamePlay.StartGame) is on again and the race panels show.
    /// </summary>
    public virtual void GameRacing()
    {
        for (int i = 0; i < cars.Count; i++)
        {
            cars[i].GetComponent<RCC_CarControllerV3>().enabled = true;
            if (cars[i] != playerAICarControll)
            {
                cars[i].enabled = true;
            }
        }
        playerCarControll.gasInput = 1;
        RCC_Camera.Instance.cam.enabled = true;
        PanelBase<GameView>.Instance.ShowPanel();
        PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(true);
    }

    /// <summary>
    /// Advances the race clock and redraws it; speed and hundredths at most every 0.05 s.
    /// </summary>
    public virtual void CalculateAndUpdateTime()
    {
        if (!start) return;

        millisecond += Time.deltaTime;
        if (millisecond >= 1)
        {
            millisecond--;
            second++;
            if (second >= 60)
            {
                minute++;
                second = 0;
                PanelBase<GameInfoView>.Instance.txtMinute.text = minute.ToString(mm) + m;
                if (mapFirst)
                {
                    PanelBase<GameInfoView>.Instance.txtBestMinute.text = minute.ToString(mm) + m;
                }
            }
            PanelBase<GameInfoView>.Instance.txtSecond.text = second.ToString(mm) + m;
            if (mapFirst)
            {
                PanelBase<GameInfoView>.Instance.txtBestSecond.text = second.ToString(mm) + m;
            }
        }

        txtUpdateTimer += Time.deltaTime;
        if (txtUpdateTimer > 0.05f)
        {
            txtUpdateTimer = 0;
            PanelBase<GameInfoView>.Instance.txtCurrentSpeed.text = playerCarControll.CurrentSpeed.ToString("000");
            // Hundredths, cut rather than rounded, so 0.996 shows 99 and never 100.
            PanelBase<GameInfoView>.Instance.txtMilliSecond.text = Mathf.FloorToInt(millisecond * 100).ToString(mm);
            if (mapFirst)
            {
                PanelBase<GameInfoView>.Instance.txtBestMilliSecond.text = Mathf.FloorToInt(millisecond * 100).ToString(mm);
            }
        }
    }

    /// <summary>
    /// While the nitro runs it drains the gauge and counts NosTime; an empty gauge stops it.
    /// </summary>
    public void PlayerUseFull()
    {
        if (!useFull) return;

        fullTime -= Time.deltaTime;
        NosTime += Time.deltaTime;
        playerCarControll.useNOS = true;
        if (rbe != null)
        {
            rbe.enabled = SetManager.Instance.Blur;
        }
        if (fullTime <= 0)
        {
            fullTime = 0;
            StopNos();
        }
        PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / CarManager.Instance.currentCar.CurrentFuel;
        PanelBase<GameInfoView>.Instance.txtFullTime.text = NosTime.ToString("00");
    }

    private void StopNos()
    {
        useFull = false;
        playerCarControll.useNOS = false;
        if (rbe != null)
        {
            rbe.enabled = false;
        }
    }

    public void PlayerFly()
    {
        if (!playerCarControll.isGrounded)
        {
            flyTime += Time.deltaTime;
            PanelBase<GameInfoView>.Instance.txtFlyTime.text = flyTime.ToString("00");
        }
    }

    /// <summary>
    /// Clean driving: above 20 km/h, not braking and not drifting.
    /// </summary>
    public void PlayerSafeDrive()
    {
        if (playerCarControll.CurrentSpeed > 20 && playerCarControll.brakeInput <= 0 && !playerCarControll.drifting)
        {
            safeTime += Time.deltaTime;
            PanelBase<GameInfoView>.Instance.txtSafeTime.text = safeTime.ToString("00");
        }
    }

    /// <summary>
    /// Every boost button of a race (both arguments are unused; GameView passes false, false).
    /// Runs the nitro from the gauge; an empty gauge is refilled from one of the player's nitro
    /// bottles; with none left the nitro offer opens.
    /// </summary>
    public void UseFullInGame(bool b1, bool b2)
    {
        if (!start) return;

        if (fullTime > 0)
        {
            useFull = true;
        }
        else if (PlayerManager.Instance.Nos > 0)
        {
            PlayerManager.Instance.Nos--;
            PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
            fullTime = CarManager.Instance.currentCar.CurrentFuel;
            PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = 1;
            useFull = true;
        }
        else
        {
            PanelBase<PauseView>.Instance.ShowGetNos();
        }
    }

    /// <summary>
    /// The tutorial's boost buttons: nitro from the gauge only.
    /// </summary>
    public void UseFullInGuide()
    {
        if (!start) return;

        if (fullTime > 0)
        {
            useFull = true;
        }
    }

    /// <summary>
    /// A nitro pickup: the refill effect. Modes that fill the gauge add ft themselves.
    /// </summary>
    public virtual void AddFull(int ft)
    {
        PanelBase<GameInfoView>.Instance.full2Animation();
    }

    /// <summary>
    /// Ranks, the wrong-way warning and the finish after the track's laps.
    /// </summary>
    public void LateUpdate()
    {
        if (!start) return;

        CalcuCarsDisAndRank();

        if (!niXing && playerCarControll.direction == -1 && playerCarControll.CurrentSpeed > 1)
        {
            niXing = true;
            PanelBase<GameInfoView>.Instance.ShowNiXing();
        }
        else if (niXing && playerCarControll.direction == 1)
        {
            niXing = false;
            PanelBase<GameInfoView>.Instance.HideNiXing();
        }

        if (playerAICarControll.lap >= MapManager.Instance.currentMap.lap)
        {
            start = false;
            GameOver();
        }
    }

    /// <summary>
    /// Ranks 1..n by laps, then rank waypoints passed, then distance (all more is better). Cars
    /// destroyed since (WeedOut) leave the list; the list itself keeps its order.
    /// </summary>
    protected void CalcuCarsDisAndRank()
    {
        cars.RemoveAll(c => c == null);
        List<RCC_AICarController> order = new List<RCC_AICarController>(cars);
        order.Sort((a, b) =>
        {
            if (a.lap != b.lap) return b.lap.CompareTo(a.lap);
            if (a.rankWaypointsPassed != b.rankWaypointsPassed) return b.rankWaypointsPassed.CompareTo(a.rankWaypointsPassed);
            return b.distance.CompareTo(a.distance);
        });
        for (int i = 0; i < order.Count; i++)
        {
            order[i].rank = i + 1;
        }
        int lap = MapManager.Instance.currentMap.lap;
        PanelBase<GameInfoView>.Instance.txtRank.text = playerAICarControll.rank.ToString();
        PanelBase<GameInfoView>.Instance.txtLap.text = Mathf.Min(playerAICarControll.lap + 1, lap).ToString();
    }

    /// <summary>
    /// The race ends: stars by the mode's rule, the best time of a starred race kept on the track,
    /// the results, and the AI drives the player's car on behind them.
    /// </summary>
    public virtual void GameOver()
    {
        start = false;
        // A mode may end the race in the step that brought second to 60 (GC_WeedOut does, before
        // it carries the minute).
        if (second >= 60)
        {
            minute += second / 60;
            second %= 60;
        }
        CalcuCarsDisAndRank();
        CalculateStar(playerAICarControll.rank);

        // Only a race that gives stars keeps its time. The map keeps hundredths of a second, as the
        // texts show them. Its setters compare each part on its own and take any value while a part
        // is 0, so the whole times are compared here, and a better time first sets every part to 0
        // so that all its parts are taken.
        Map map = MapManager.Instance.currentMap;
        float hundredths = Mathf.Floor(millisecond * 100);
        float best = map.BestMinute * 6000 + map.BestSecond * 100 + map.BestMillisecond;
        if (star > 0 && (best == 0 || minute * 6000 + second * 100 + hundredths < best))
        {
            map.BestMinute = 0;
            map.BestSecond = 0;
            map.BestMillisecond = 0;
            map.BestMinute = minute;
            map.BestSecond = second;
            map.BestMillisecond = hundredths;
        }

        CalculateCoins();

        playerCarControll.AIController = true;
        playerAICarControll.enabled = true;
        PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
        PanelBase<GameView>.Instance.Hide();
        InputSystem.Instance.enabled = false;
        StopNos();
        if (niXing)
        {
            niXing = false;
            PanelBase<GameInfoView>.Instance.HideNiXing();
        }
    }

    /// <summary>
    /// Fills the results (100 coins a star, 20 a second in the air, 10 a second of nitro, 2 a
    /// second of clean driving), adds the coins to the player's and shows the results screen:
    /// OverView.Show when a star was won, else OverView.ShowFinish.
    /// </summary>
    protected void CalculateCoins()
    {
        OverArgs oa = new GameObject("OverArgs").AddComponent<OverArgs>();
        oa.rank = playerAICarControll.rank;
        oa.star = star;
        oa.minute = minute;
        oa.second = second;
        // OverView shows hundredths (cut, so they never round up to 100).
        oa.millisecond = Mathf.Floor(millisecond * 100);
        oa.starCoins = star * 100;
        oa.flyTime = flyTime;
        oa.flyCoins = (int)(flyTime * 20);
        oa.NosTime = NosTime;
        oa.NosCoins = (int)(NosTime * 10);
        oa.safeTime = safeTime;
        oa.safeCoins = (int)(safeTime * 2);
        PlayerManager.Instance.AddCoins(oa.allCoins);

        int won = star;
        GameManager.GameOver(() =>
        {
            if (won > 0)
            {
                PanelBase<OverView>.Instance.Show(oa);
            }
            else
            {
                PanelBase<OverView>.Instance.ShowFinish();
            }
        });
    }

    /// <summary>
    /// After a star change: opens the tracks and tiers the star total reaches and submits it.
    /// </summary>
    protected void StarChange()
    {
        MapManager.Instance.CheckUnLocked();
        GameManager.submitScore("LEADERBOARD_ID", PlayerManager.Instance.Star);
    }

    protected abstract void CalculateStar(int rank);
}
