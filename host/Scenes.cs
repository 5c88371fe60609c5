/*
 * Builds every scene of the game in code when the engine loads it by name. Register ties "Garage",
 * "Guide" and each id of GameData.sceneID to a builder; a builder makes inactive roots with
 * Build.Root and Build.Panel, sets fields that must point at shared objects in a preset before
 * Build.Wire fills the rest with named children, regroups those children with Move and Hide, and
 * activates all roots in one chosen order at the end. The guide scene is a race scene plus a guide
 * panel and step triggers, placed along Loop with PointAt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scenes of the game, set up in code with the plainest objects their scripts' fields need:
/// "Garage", "Guide" and one race scene per sceneId. The track of every race scene is the same
/// closed loop of 1000 m; cars start behind its start line.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Corners in driving order, closed back to the first: sides of 400, 100, 400 and 100 m make
    /// the 1000 m loop at y = 0.
    /// </summary>
    public static readonly Vector3[] Loop = { new Vector3(0, 0, 0), new Vector3(400, 0, 0), new Vector3(400, 0, 100), new Vector3(0, 0, 100) };

    public static void Register()
    {
        Engine.RegisterScene("Garage", Garage);
        Engine.RegisterScene("Guide", () => Race(true));
        // A race scene is named by its id as text; the id is not passed on, so all race scenes are
        // built alike.
        foreach (int id in GameData.sceneID)
        {
            Engine.RegisterScene(id.ToString(), () => Race(false));
        }
    }

    static GameObject CarPrefab(string name)
    {
        // Player and AI prefabs get the same components; each PlayShare gets two materials of its
        // own.
        GameObject car = Engine.CreateAsset(name);
        PlayShare share = car.AddComponent<PlayShare>();
        share.bodyMaterial = new Material();
        share.spoilerMaterial = new Material();
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>().size = new Vector3(2, 1.5f, 4.5f);
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<RCC_AICarController>();
        car.AddComponent<MapMarker>();
        return car;
    }

    static void Garage()
    {
        GameContext context = Root<GameContext>();
        context.gameObject.AddComponent<SoundManager>();
        context.gameObject.AddComponent<LogsLc>();
        context.gameObject.AddComponent<ShowFps>();
        context.prefabs = new PlayShare[GameData.carNames.Length];
        for (int i = 0; i < context.prefabs.Length; i++)
        {
            context.prefabs[i] = CarPrefab("car" + i).GetComponent<PlayShare>();
        }
        // Six AI prefabs, as many as the aiSpawnPoint entries Build's sizes give each race Level.
        context.AICars = new GameObject[6];
        for (int i = 0; i < context.AICars.Length; i++)
        {
            context.AICars[i] = CarPrefab("AICar" + i);
        }

        // The car stand is a scene root outside the panels, shared: CarsView and ShopView get its
        // CarPos point, MapView the whole container. Pos1 and Pos2 sit 8 m either side.
        GameObject carContatiner = Make("carContatiner", null);
        Transform carPos = Make("CarPos", carContatiner.transform).transform;
        Transform pos1 = Make("Pos1", carContatiner.transform).transform;
        Transform pos2 = Make("Pos2", carContatiner.transform).transform;
        pos1.localPosition = new Vector3(-8, 0, 0);
        pos2.localPosition = new Vector3(8, 0, 0);

        MenuView menu = Panel<MenuView>();
        Make("background", menu.UIGameObject.transform).AddComponent<Image>().gameObject.AddComponent<Parallax>();

        // The preset runs before Wire, and Wire fills only empty fields, so these stay on the
        // shared stand instead of becoming new children.
        CarsView cars = Panel<CarsView>(false, p => { p.CarPos = carPos; p.Pos1 = pos1; p.Pos2 = pos2; });
        Color[] paints = { Color.red, Color.blue, Color.green, Color.yellow, Color.black, new Color(1, 0.5f, 0) };
        // btnColors has 6 entries from Build's sizes, one per paint; paints[i] colours button i.
        for (int i = 0; i < cars.btnColors.Length; i++)
        {
            cars.btnColors[i].image.color = paints[i];
        }
        // A Button[] passed where params object[] is expected becomes the params array itself, so
        // each button is moved on its own.
        Move(cars.imgColor, cars.btnColors);
        Move(cars.imgColor, cars.btnApplyColor);
        Move(cars.imgUp, cars.btnUpSpeed, cars.btnUpBrake, cars.btnUpFuel, cars.btnUpAcc, cars.txtLevelSpeed, cars.txtCurrentSpeed, cars.txtNextSpeed, cars.txtSpeedUpCoins,
            cars.txtLevelBrake, cars.txtCurrentBrake, cars.txtNextBrake, cars.txtBrakeUpCoins, cars.txtLevelFuel, cars.txtCurrentFuel, cars.txtNextFuel, cars.txtFuelUpCoins,
            cars.txtLevelAcc, cars.txtCurrentAcc, cars.txtNextAcc, cars.txtAccUpCoins);
        Move(cars.imgCarInfo, cars.txtMaxSpeed, cars.txtAcc, cars.txtBrake, cars.txtMaxFuel, cars.imgSpeed, cars.imgBrake, cars.imgFuel, cars.imgAcc);
        Move(cars.objLock, cars.btnBuyCar, cars.txtCarCoin);
        Move(cars.imgBonus, cars.btnBonusStart);
        foreach (Button gift in new[] { cars.btnShowSpecial, cars.btnBonus })
        {
            GiftAni ani = gift.gameObject.AddComponent<GiftAni>();
            ani.min = Vector3.one;
            ani.tomax = Vector3.one * 1.2f;
        }

        // Arrays set here are not empty, so Wire leaves them: three map names, five car classes,
        // five mode names and their aims.
        MapView map = Panel<MapView>(false, p =>
        {
            p.carContatiner = carContatiner;
            p.selectMap = SelectMapPrefab();
            p.Load = LoadObject(p.UIGameObject.transform);
            p.sceneName = new[] { "Harbor", "Desert", "City" };
            p.cardes = new[] { "Any car", "Class C", "Class B", "Class A", "Class S" };
            p.modename = new[] { "Classic", "Time limit", "One on one", "Test drive", "Weed out" };
            p.modedes = new[] { "Finish in the top three", "Beat the pass time", "Beat your rival", "Win the test drive", "Do not be the last car" };
        });
        Move(map.imgSelectGameLevel, map.btnAmateur, map.btnUrban, map.btnClub, map.btnProfessional, map.btnClassic,
            map.btnUnLockedAmateur, map.btnUnLockedUrban, map.btnUnLockedClub, map.btnUnLockedProfe, map.btnUnLockedClassic,
            map.txtstarAmateur, map.txtstarUrban, map.txtstarClub, map.txtstarProfessional, map.txtstarClassic);
        Move(map.btnUnLockedAmateur, map.txtUnLockedAmateur);
        Move(map.btnUnLockedUrban, map.txtUnLockedUrban);
        Move(map.btnUnLockedClub, map.txtUnLockedClub);
        Move(map.btnUnLockedProfe, map.txtUnLockedProfe);
        Move(map.btnUnLockedClassic, map.txtUnLockedClassic);
        Move(map.imgSelectGameMap, map.mapContainer, map.txtLimitCar, map.txtBestTime, map.txtMapDes, map.btnPlay, map.imgCurrentMap, map.imgBtnPlayFrom);
        Move(map.imgShowAdGetNos, map.btnOk, map.btnCancel, map.btnClose);
        // The ad prompt, mask and map chooser start hidden, leaving the level chooser as the first
        // view of the map panel.
        Hide(map.imgShowAdGetNos, map.imgMask, map.imgSelectGameMap);
        map.txtLimitCar.gameObject.AddComponent<ColorAni>();

        // ShopView's CarPos is a GameObject field, so it gets the object of the same stand point
        // CarsView holds as a Transform.
        ShopView shop = Panel<ShopView>(false, p => p.CarPos = carPos.gameObject);
        Move(shop.imgShopGift, shop.btnGift0, shop.btnGift1, shop.btnGift2, shop.imgGift0, shop.imgGift1, shop.imgGift2);
        Move(shop.imgShopDiamond, shop.btnShopItem0, shop.btnShopItem1, shop.btnShopItem2, shop.btnShopItem3, shop.btnShopItem4,
            shop.btnShopItem5, shop.btnShopItem6, shop.btnShopItem7, shop.btnShopItem8, shop.btnShopItem9);
        Move(shop.imgNomal, shop.imgShopGift, shop.imgShopDiamond, shop.btnShowGift, shop.btnShowDiamond, shop.btnCloseShop);
        Move(shop.imgNos, shop.btnNos0, shop.btnNos1, shop.btnNos2, shop.btnGetFreeNos);
        Move(shop.imgSpecial, shop.btnSpecial0, shop.btnSpecial1, shop.btnSpecial2, shop.btnBuy, shop.imgSpecialItem, shop.imgDes, shop.txtPrice, shop.btnClose);
        Hide(shop.imgNos, shop.imgSpecial);

        SetView set = Panel<SetView>();
        Move(set.imgSet, set.btnSound, set.btnBlur, set.btnClose, set.txtSound, set.txtBlur, set.imgSound, set.imgBlur,
            set.dropCamera, set.dropControl, set.musicSlider, set.soundSlider);

        ShareView share = Panel<ShareView>();

        // GameContext is activated first, so its Awake has run before any helper root or panel
        // wakes; the panels follow in menu, cars, map, shop, set, share order.
        Activate(context, Root<LoadLevelUnDestroy>("EventSystem"), Root<LoadLevelUnDestroyLc>("LcAds"), Root<UIAnimation>(), Root<TimeWJ>(),
            menu, cars, map, shop, set, share);
    }

    /// <summary>
    /// MapView's track entry: MapSelelct with its Button wired to OnBtnClick, three stars.
    /// </summary>
    static GameObject SelectMapPrefab()
    {
        // Wire builds the entry's fields as children of the template itself, three star images
        // among them.
        GameObject prefab = Engine.CreateAsset("selectMap");
        Button button = prefab.AddComponent<Button>();
        button.targetGraphic = prefab.AddComponent<Image>();
        ((RectTransform)prefab.transform).sizeDelta = new Vector2(280, 120);
        MapSelelct entry = prefab.AddComponent<MapSelelct>();
        Wire(entry, prefab.transform, prefab.transform);
        // txtNeedStar sits in an inactive needStar box, so it is wired but unseen; UnLocked starts
        // hidden and every star gray.
        Move(Make("needStar", prefab.transform, false).transform, entry.txtNeedStar);
        Hide(entry.UnLocked);
        foreach (Image star in entry.stars)
        {
            star.color = Color.gray;
        }
        button.onClick.AddListener(entry.OnBtnClick);
        return prefab;
    }

    static GameObject LoadObject(Transform parent)
    {
        // The loading overlay starts inactive; LoadImg is wired to children of the overlay.
        GameObject load = Make("Load", parent, false);
        load.AddComponent<Image>();
        LoadImg loadImg = load.AddComponent<LoadImg>();
        Wire(loadImg, load.transform, load.transform);
        return load;
    }

    static void Race(bool guide)
    {
        RCC_AIWaypointsContainer line = Root<RCC_AIWaypointsContainer>("waypoints");
        for (int i = 0; i < Loop.Length; i++)
        {
            Transform point = Make("waypoint" + i, line.transform).transform;
            point.position = Loop[i];
            line.waypoints.Add(point);
        }
        RankWaypointsContainer rankWay = Root<RankWaypointsContainer>("rankWaypoints");
        // Ten rank points 100 m apart: PointAt(0) is (0,0,0), PointAt(400) the corner (400,0,0),
        // PointAt(500) the corner (400,0,100), PointAt(900) the corner (0,0,100).
        for (int i = 0; i < 10; i++)
        {
            Make("rankWaypoint" + i, rankWay.transform).transform.position = PointAt(i * 100);
        }

        GamePlay play = Root<GamePlay>();
        play.guideScene = guide;
        play.aiways = new[] { line };
        play.rankWay = rankWay;
        // Two levels, inactive under GamePlay; Wire gives each its named children, six
        // aiSpawnPoint and three fonts entries among them.
        play.levels = new Level[2];
        for (int i = 0; i < play.levels.Length; i++)
        {
            Level level = Make("level" + i, play.transform, false).AddComponent<Level>();
            Wire(level, level.transform, level.transform);
            level.endRank = 9;
            // Spawn points lie on the last side, which runs from z = 100 back to the origin, so a
            // larger z is farther back: AI points at z = 10 to 60, the race player at z = 70
            // behind them, the guide player at z = 10.
            level.playerSpawnPoint.position = new Vector3(0, 0, guide ? 10 : 70);
            for (int k = 0; k < level.aiSpawnPoint.Length; k++)
            {
                level.aiSpawnPoint[k].position = new Vector3(0, 0, 10 + 10 * k);
            }
            for (int k = 0; k < level.fonts.Length; k++)
            {
                // Countdown texts: fonts0 reads "3", fonts1 "2", fonts2 "1"; all start hidden.
                level.fonts[k].AddComponent<Text>().text = (3 - k).ToString();
                level.fonts[k].SetActive(false);
            }
            Camera flyCamera = level.camera.gameObject.AddComponent<Camera>();
            flyCamera.tag = "MainCamera";
            play.levels[i] = level;
        }

        RCC_Camera rcc = Root<RCC_Camera>();
        rcc.cam = Make("cam", rcc.transform).AddComponent<Camera>();
        rcc.cam.tag = "MainCamera";
        // The radial blur is attached but disabled.
        rcc.cam.gameObject.AddComponent<RadialBlurEffect2>().enabled = false;

        InputSystem input = Root<InputSystem>();
        // InputSystem's three control groups are made under the game panel's UI object, so they
        // show and hide with it; the preset makes them before Wire and the Move calls below.
        GameView game = Panel<GameView>(true, p =>
        {
            input.aControll = Make("aControll", p.UIGameObject.transform);
            input.gControll = Make("gControll", p.UIGameObject.transform);
            input.wControll = Make("wControll", p.UIGameObject.transform);
            input.steeringWheel = Make("steeringWheel", input.wControll.transform).AddComponent<SteeringWheel>();
            input.steeringWheel.gameObject.AddComponent<Image>();
        });
        // Six buttons go into aControll, two each into gControll and wControll, so each group
        // carries its own scheme's buttons.
        Move(input.aControll.transform, game.btnSteerLeft, game.btnSteerRight, game.btnBrakeA1, game.btnBrakeA2, game.btnFullA1, game.btnFullA2);
        Move(input.gControll.transform, game.btnFullG, game.btnBrakeG);
        Move(input.wControll.transform, game.btnFullW, game.btnBrakeW);

        GameInfoView info = Panel<GameInfoView>(true);
        // The elimination time waits in an inactive eliminationBox; the star texts and imgNixing
        // also start hidden.
        Move(Make("eliminationBox", info.UIGameObject.transform, false).transform, info.txtNexteltminationTime);
        Hide(info.txtThreeStar, info.txtTwoStar, info.txtOneStar, info.imgNixing);

        PauseView pause = Panel<PauseView>(false, p =>
        {
            p.Load = Make("Load", p.UIGameObject.transform, false);
            p.Load.AddComponent<Image>();
        });
        Move(pause.imgPause, pause.btnResume, pause.btnMenu, pause.btnShowSet, pause.btnRestart, pause.btnGame1, pause.btnGame2, pause.btnGetFreeCoins, pause.btnGetFreeNosP);
        Move(pause.imgSet, pause.btnSound, pause.imgSound, pause.txtSound, pause.btnBlur, pause.imgBlur, pause.txtBlur,
            pause.dropCamera, pause.dropControl, pause.musicSlider, pause.soundSlider, pause.btnCloseSet);
        Move(pause.imgNos, pause.btnNos0, pause.btnNos1, pause.btnNos2, pause.btnGetFreeNos, pause.btnNosResume);

        OverView over = Panel<OverView>();
        Move(over.imgOverSettle, over.txtRank, over.txtTime, over.txtFlyTime, over.txtFlyCoins, over.txtNitroTime, over.txtNitroCoins,
            over.txtSafeTime, over.txtSafeCoins, over.txtCoins);
        // Image[] as the params array again: each star moves under imgOverSettle.
        Move(over.imgOverSettle, over.stars);
        Move(over.imgUP, over.btnCloseUp, over.btnGarageGift, over.btnGarageNextCar, over.btnGarageUpCar);
        Move(over.imgRate, over.btnRate2, over.btnClose);
        foreach (Image star in over.stars)
        {
            star.color = Color.gray;
        }

        UIStart start = Root<UIStart>();
        start.image = Make("image", start.transform).AddComponent<Image>();
        start.image.color = Color.clear;

        PoolManager pool = Root<PoolManager>();
        pool.poolList = ScriptableObject.CreateInstance<ObjectPoolList>();
        pool.poolList.PoolList = new List<ObjectPool> { new ObjectPool { name = "spark", prefab = Engine.CreateAsset("spark"), count = 3 } };

        ReflectionProbe probe = Root<ReflectionProbe>("reflectionProbe");
        probe.gameObject.AddComponent<RealtimeReflection>();

        // Activation order: path and rank points, cameras, input, panels, helpers, then the guide
        // objects if any, with GamePlay added last so every other root is active before its Awake
        // runs.
        List<Component> roots = new List<Component> { line, rankWay, rcc, Root<Camera>("UICamera"), input, game, info, pause, over, start,
            Root<LoadLevelUnDestroy>("EventSystem"), Root<UIAnimation>(), Root<MiniMap>(), pool, Root<TimeWJ>(), probe };
        if (guide)
        {
            GuideView guideView = Panel<GuideView>();
            Move(guideView.imgSelectControll, guideView.btnG, guideView.btnA);
            Move(Make("desBox", guideView.UIGameObject.transform, false).transform, guideView.txtDes);
            Hide(guideView.imgSelectControll, guideView.imgHandLeft, guideView.imgHandRight);
            guideView.imgHandLeft.gameObject.AddComponent<HandAni>();
            guideView.imgHandRight.gameObject.AddComponent<HandAni>();
            roots.Add(guideView);
            // Along the track in the order of the steps: two nitro pickups, the brake, the drift.
            roots.Add(Trigger<TriggerNos>("nitro1", 300, Tag.NOS1));
            // PointAt places nitro1 at (300,0,0) and nitro2 at (360,0,0); the brake trigger at 450
            // m is 50 m up the second side, (400,0,50), and the drift trigger at 700 m is mid
            // third side, (200,0,100).
            roots.Add(Trigger<TriggerNos>("nitro2", 360, Tag.NOS2));
            roots.Add(Trigger<TriggerBrake>("triggerBrake", 450, "Untagged"));
            roots.Add(Trigger<TriggerDift>("triggerDift", 700, "Untagged"));
        }
        roots.Add(play);
        Activate(roots.ToArray());
    }

    static Component Trigger<T>(string name, float at, string tag) where T : MonoBehaviour
    {
        T trigger = Root<T>(name);
        // Tag, place and collider are set while the object is inactive, before its Awake.
        trigger.gameObject.tag = tag;
        trigger.transform.position = PointAt(at);
        Collider collider = trigger.gameObject.AddComponent<Collider>();
        collider.isTrigger = true;
        collider.size = new Vector3(12, 12, 12);
        return trigger;
    }

    /// <summary>
    /// The point of the loop at a distance from its start.
    /// </summary>
    public static Vector3 PointAt(float distance)
    {
        // Subtracts side lengths until the rest fits on one side, wrapping the index, so
        // PointAt(1050) is (50,0,0); a distance ending exactly on a corner returns that corner.
        for (int i = 0; ; i = (i + 1) % Loop.Length)
        {
            Vector3 a = Loop[i], b = Loop[(i + 1) % Loop.Length];
            float length = Vector3.Distance(a, b);
            if (distance <= length)
            {
                return Vector3.Lerp(a, b, distance / length);
            }
            distance -= length;
        }
    }
}
