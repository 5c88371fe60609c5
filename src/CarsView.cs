/*
 * Runs the garage screen. It shows a display copy of the current car under CarPos, fills the stat,
 * level and price texts from CarManager and PlayerManager, and sends button presses to the buy,
 * upgrade, recolour and navigation handlers. Awake wires every button. Start caches the rest
 * positions of the animated UI rects, and later slide-ins use those positions as targets, so Start
 * must run before them. Opening the panel goes through ShowCar(id, car), which spawns the car,
 * takes its PlayShare, paints it and refreshes the info. Next and previous go through ShowCar(id,
 * bool) instead: TransformPos coroutines slide the old and new cars, and moveOK blocks further
 * navigation until the new car arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Singleton-style panel; handlers reach other panels through their Instance properties and read
/// player and car state from PlayerManager.Instance and CarManager.Instance.
/// </summary>
public class CarsView : PanelBase<CarsView> {
    public Button btnBack;
    public Button btnNextCar;
    public Button btnPreCar;
    public Button btnBuyCar;
    public Button btnShowSign;
    public Button btnUpSpeed;
    public Button btnUpBrake;
    public Button btnUpFuel;
    public Button btnUpAcc;
    public Button btnColor;
    public Button btnUp;
    public Button btnShare;
    public Button btnRank;
    public Button btnLevel;
    public Button btnSet;
    public Button btnBonus;
    public Button btnBonusStart;
    public Button btnApplyColor;
    public Button btnRate;
    public Button btnNext;
    public Button btnGetNos;
    public Button btnGetFree;
    public Button btnOpenShop;
    public Button btnShowSpecial;

    /// <summary>
    /// Colour swatches; each swatch's own image colour is the colour it previews on the car.
    /// </summary>
    public Button[] btnColors;

    public Text txtPlayerCoins;
    public Text txtPlayerTickets;
    public Text txtPlayerNos;
    public Text txtPlayerStars;

    public Text txtCarCoin;
    public Text txtCarName;

    public Text txtMaxSpeed;
    public Text txtAcc;
    public Text txtBrake;
    public Text txtMaxFuel;

    public Text txtAccUpCoins;
    public Text txtLevelAcc;
    public Text txtCurrentAcc;
    public Text txtNextAcc;

    public Text txtLevelFuel;
    public Text txtNextFuel;
    public Text txtCurrentFuel;
    public Text txtFuelUpCoins;


    public Text txtLevelBrake;
    public Text txtCurrentBrake;
    public Text txtNextBrake;
    public Text txtBrakeUpCoins;


    public Text txtCurrentSpeed;
    public Text txtNextSpeed;
    public Text txtLevelSpeed;
    public Text txtSpeedUpCoins;

    public Image imgSpeed;
    public Image imgBrake;
    public Image imgFuel;
    public Image imgAcc;
    public Image imgBonus;
    public Image imgUp;
    public Image imgCarInfo;
    public Image imgColor;
    public Image imgLevel;
    public Image imgCarInfoToPos;
    public Image imgSign;

    /// <summary>
    /// objLock is shown for a locked car, objUnLocked for an unlocked one; the Lock setter keeps
    /// exactly one of them active.
    /// </summary>
    public RectTransform objLock;
    public RectTransform objUnLocked;

    /// <summary>
    /// Material holder of the spawned car; ShowCarColor and ColorChange dereference it, so it must
    /// be taken from a fresh instance before either runs.
    /// </summary>
    private PlayShare playShare;
    public Transform CarPos;
    /// <summary>
    /// The car object currently displayed at CarPos; ShowCar(int), TransformPos and DestroyCar all
    /// read or replace it.
    /// </summary>
    private GameObject CurrCarObj;
    /// <summary>
    /// Rest localPositions cached in Start; each pair below is a rect and the position it returns
    /// to after a slide-in.
    /// </summary>
    private Vector3 objUnLockedPos;

    private Vector3 btnBuyCarPos;
    private RectTransform btnBuyCarRct;


    private Vector3 imgUpPos;
    private RectTransform imgUpRct;

    private RectTransform imgCarInfoRct;
    /// <summary>
    /// Target position for the info panel while the upgrade panel is open, taken from the
    /// imgCarInfoToPos marker.
    /// </summary>
    private Vector3 imgCarInfoToUpPos;
    private Vector3 imgCarInfoPos;

    private RectTransform btnNextRct;
    private Vector3 btnNextPos;

    private RectTransform imgLevelRct;
    private Vector3 imgLevelPos;

    private RectTransform txtCarNameRct;
    private Vector3 txtCarNamePos;
    /// <summary>
    /// Shown in the current, next and cost fields of any stat that has reached its top level.
    /// </summary>
    string Max = "Max";

    /// <summary>
    /// Indexed by (int)car.carLevel, so it needs one sprite for every level value a car can have.
    /// </summary>
    public Sprite[] carLevel;
    /// <summary>
    /// Currency icons; all of them get the coin or diamond sprite together in UpdateInfo.
    /// </summary>
    public Image[] ConisOrDia;
    public Sprite coin;
    public Sprite dia;
    /// <summary>
    /// Runs on every car change through UpdateInfo. btnNext is always shown but can only be pressed
    /// for an unlocked car. When the car is locked, the buy button jumps 200 units below its cached
    /// rest position and slides back up over 0.3 seconds.
    /// </summary>
    public bool Lock {
        set {
            btnNext.gameObject.SetActive(true);
            btnNext.interactable=!value;
            Vector3 localPosition;
            if (value) {
                localPosition = new Vector3(btnBuyCarPos.x, btnBuyCarPos.y - 200, btnBuyCarPos.z);
                btnBuyCarRct.localPosition = localPosition;
                UIAnimation.Instance.TransformPosition(btnBuyCarRct, localPosition, btnBuyCarPos, 0.3f, 0);
               
                objLock.gameObject.SetActive(true);
                objUnLocked.gameObject.SetActive(false);
            }
            else {
                objUnLocked.gameObject.SetActive(true);
                objLock.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// False from the start of a sliding ShowCar until the incoming car's TransformPos finishes;
    /// OnBtnNextCarClick ignores clicks while it is false.
    /// </summary>
    bool moveOK = true;
    /// <summary>
    /// Side slots for the slide: "next" brings the new car in from Pos2 and sends the old one to
    /// Pos1, and "previous" does the reverse.
    /// </summary>
    public Transform Pos1, Pos2;
    /// <summary>
    /// The RegisterBtn overloads that take an extra value pass it to the handler: upgrade buttons
    /// send 0 to 3 to OnUpClick, and the car arrows send true or false to OnBtnNextCarClick.
    /// </summary>
    public override void Awake() {
        base.Awake();
        RegisterBtn(btnUpSpeed, OnUpClick, 0);
        RegisterBtn(btnUpBrake, OnUpClick,1);
        RegisterBtn(btnUpFuel, OnUpClick,2);
        RegisterBtn(btnUpAcc, OnUpClick,3);
        RegisterBtn(btnBonus, OnBtnBonusClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        RegisterBtn(btnNextCar, OnBtnNextCarClick, true);
        RegisterBtn(btnPreCar, OnBtnNextCarClick, false);
        RegisterBtn(btnBuyCar, OnBtnBuyCar);
        RegisterBtn(btnGetFree, OnBtnGetFreeClick);
        RegisterBtn(btnOpenShop, OnOpenShopPanel);
        // Plays a click and opens the shop's Nos panel.
        RegisterBtn(btnGetNos, () => {
            SoundManager.Instance.PlayAudio("click");
            ShopView.Instance.ShowShopNosPanel();

        });
        RegisterBtn(btnColor, OnBtnColorClick);
        RegisterBtn(btnUp, OnBtnShowUpClick);
        RegisterBtn(btnApplyColor, OnBtnApplyColorClick);
        RegisterBtn(btnRate, OnBtnRateClick);
        RegisterBtn(btnShare, OnBtnShareClick);
        RegisterBtn(btnRank, OnBtnRankClick);
        RegisterBtn(btnLevel, OnBtnLevelClick);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnShowSign, OnBtnShowSignClick);
        // Opens shop panel 1, then calls showCpAd on Ads.ads.
        RegisterBtn(btnShowSpecial, () => {
            ShopView.Instance.ShowShopNomalPanel(1);
            Ads.ads.showCpAd();

        });
        // All swatches share ColorChange, which takes a Button and reads that button's image
        // colour.
        for (int i = 0; i < btnColors.Length; i++) {
            RegisterBtn(btnColors[i], ColorChange);
        }
    }
    /// <summary>
    /// Caches each rect and its rest localPosition before any animation moves it. The slide-ins in
    /// Lock, ShowPanel, UpdateInfo and OnBtnShowUpClick all return elements to these cached points.
    /// </summary>
    void Start()
    {
        imgUpRct= imgUp.GetComponent<RectTransform>();
        imgUpPos = imgUpRct.localPosition;
        btnBuyCarRct = btnBuyCar.GetComponent<RectTransform>();
        btnBuyCarPos = btnBuyCarRct.localPosition;
        imgCarInfoRct = imgCarInfo.GetComponent<RectTransform>();
        imgCarInfoToUpPos = imgCarInfoToPos.GetComponent<RectTransform>().localPosition;
        imgCarInfoPos = imgCarInfoRct.localPosition;
        imgLevelRct = imgLevel.GetComponent<RectTransform>();
        imgLevelPos = imgLevelRct.localPosition;
        txtCarNameRct = txtCarName.GetComponent<RectTransform>();
        txtCarNamePos = txtCarNameRct.localPosition;
        btnNextRct = btnNext.GetComponent<RectTransform>();
        btnNextPos = btnNextRct.localPosition;
        objUnLockedPos = objUnLocked.localPosition;
    }
    /// <summary>
    /// Hides the special offer once all three gift flags are set. It then refreshes the counters,
    /// activates CarPos and closes the colour, bonus and sign overlays. btnNext slides in from 100
    /// units right and the unlocked group from 100 units below, each over 0.2 seconds.
    /// </summary>
    public void ShowPanel() {
        if (PlayerManager.Instance.Gift0 && PlayerManager.Instance.Gift1 && PlayerManager.Instance.Gift2) {
            btnShowSpecial.gameObject.SetActive(false);
        }
        UIGameObject.SetActive(true);
        UpdateCoins();
        UpdateTickets();
        UpdateNos();
        txtPlayerStars.text = PlayerManager.Instance.Star.ToString();

        ActiveDown();

        imgColor.gameObject.SetActive(false);
        imgBonus.gameObject.SetActive(false);
        imgSign.gameObject.SetActive(false);
        Vector3 localPosition;
        localPosition = new Vector3(btnNextPos.x+100, btnNextPos.y, btnNextPos.z);
        UIAnimation.Instance.TransformPosition(btnNextRct, localPosition, btnNextPos, 0.2f, 0);
        localPosition = new Vector3(objUnLockedPos.x, objUnLockedPos.y - 100, objUnLockedPos.z);
        UIAnimation.Instance.TransformPosition(objUnLocked, localPosition, objUnLockedPos, 0.2f, 0);
        

        // Two-leg tween for the info panel. With rest x = 0 it moves from -100 to 50, then from 50
        // back to 0. The second call passes 0.3 as its last argument where the first passes 0.
        Vector3 overshootFrom = new Vector3(imgCarInfoPos.x - 100, imgCarInfoPos.y, imgCarInfoPos.z);
        Vector3 overshootTo = new Vector3(imgCarInfoPos.x + 50, imgCarInfoPos.y, imgCarInfoPos.z);
        UIAnimation.Instance.TransformPosition(imgCarInfoRct, overshootFrom,overshootTo, 0.2f, 0);
        UIAnimation.Instance.TransformPosition(imgCarInfoRct, overshootTo,imgCarInfoPos, 0.2f, 0.3f);
        // Spawns the current car without sliding; this also sets playShare, applies its saved
        // colour and fills the info panel.
        ShowCar(CarManager.Instance.currentCar.id, CarManager.Instance.currentCar);

        // Switches the music only when the current clip is not named BGM0.
        if (SoundManager.Instance != null && SoundManager.Instance.musicAudioCSource.clip.name != "BGM0")
        {
            SoundManager.Instance.PlayBGM("BGM0");
        } 
        GameMgr.bp = BackPanel.Normal;
    }
    /// <summary>
    /// Besides hiding the UI, removes the display car and deactivates CarPos so no car stays
    /// visible behind other panels.
    /// </summary>
    public void HidePanel() {
        UIGameObject.SetActive(false);
        DestroyCar();
        DisActiveDown();

    }
    private void OnBtnRemoveAdsClick() {

    }
    /// <summary>
    /// Hides the car holder while the bonus overlay is open; Back re-enables it.
    /// </summary>
    private void OnBtnBonusClick() {
        SoundManager.Instance.PlayAudio("TapOK");
        CarPos.gameObject.SetActive(false);
        imgBonus.gameObject.SetActive(true);
        Ads.ads.showCpAd();

    }
    private void OnOpenShopPanel() {
        SoundManager.Instance.PlayAudio("TapOK");

        ShopView.Instance.ShowShopNomalPanel(0);
    }
    /// <summary>
    /// Back closes the innermost open layer first, in this order: bonus, colour picker, upgrade
    /// panel. Only when none is open does it leave for the menu.
    /// </summary>
    private void OnBtnBackClick() {
        if (imgBonus.gameObject.activeSelf) {
            imgBonus.gameObject.SetActive(false);
            CarPos.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);

            SoundManager.Instance.PlayAudio("TapOK");

        } else if (imgColor.gameObject.activeSelf) {
            // ShowCarColor restores the car's saved colour, so an unapplied preview is discarded.
            // OnBtnShowColor then toggles the open picker off and brings btnNext back.
            ShowCarColor();
            SoundManager.Instance.PlayAudio("TapLightly");
            OnBtnShowColor();
            imgCarInfo.gameObject.SetActive(true);
            objUnLocked.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);
        }
        else if (imgUp.gameObject.activeSelf)
        {
            SoundManager.Instance.PlayAudio("click");
            btnGetFree.gameObject.SetActive(true);
            // The unlocked group comes back only for an unlocked car, which matches what the Lock
            // setter shows.
            objUnLocked.gameObject.SetActive(!CarManager.Instance.currentCar.Locked);
            btnNext.gameObject.SetActive(true);
            imgUp.gameObject.SetActive(false);
            btnPreCar.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive(true);
            // Slides the info panel from wherever it is back to rest, reversing the move made in
            // OnBtnShowUpClick.
            UIAnimation.Instance.TransformPosition(imgCarInfoRct,imgCarInfoRct.localPosition,imgCarInfoPos, 0.2f, 0);
        }
        else {
            // Same teardown as HidePanel, then opens the menu.
            DestroyCar();
            DisActiveDown();
            UIGameObject.SetActive(false);
            MenuView.Instance.ShowPanel();
            SoundManager.Instance.PlayAudio("click");
        }
    }
    private void OnBtnNextClick() {
        HidePanel();
        MapView.Instance.ShowSelectGameLevel();
        SoundManager.Instance.PlayAudio("TapOK");
        Ads.ads.showCpAd();

    }
    /// <summary>
    /// Navigation is ignored while a slide is running, so a second car cannot start sliding before
    /// CurrCarObj points at the first.
    /// </summary>
    private void OnBtnNextCarClick(bool isNext) {
       
        if (moveOK) {
           
            if (isNext) {
                 ShowNextCar();
            }
            else {
                 ShowPreCar();
            }
            SoundManager.Instance.PlayAudio("TapLightly");
        }
    }
    /// <summary>
    /// CoinsOrDia picks the currency: true charges through GetCoins, false through GetTickets.
    /// Unlocking happens only if that call returns true. On false, the handler shows a message,
    /// opens shop panel 0 and returns with the car still locked.
    /// </summary>
    private void OnBtnBuyCar() {
        if (CarManager.Instance.currentCar.CoinsOrDia) {
            if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.price)) {
                UpdateCoins();
            }
            else {
                MessageWindow.Instance.ShowMessage("没有足够的金币");
                ShopView.Instance.ShowShopNomalPanel(0);
                return;
            }

        }
        else {
            if (PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.price)) {
                UpdateTickets();
            }
            else {
                MessageWindow.Instance.ShowMessage("没有足够的钻石");
                ShopView.Instance.ShowShopNomalPanel(0);
                return;
            }

        }

        // Passing false to Lock shows the unlocked group, hides the lock group and makes btnNext
        // pressable.
        CarManager.Instance.currentCar.Locked = false;
        Lock = CarManager.Instance.currentCar.Locked;
        MessageWindow.Instance.ShowMessage("解锁成功");
        SoundManager.Instance.PlayAudio("CarUnlock");


    }
    /// <summary>
    /// Stores the reward type in GameMgr.gt before requesting the rewarded ad.
    /// </summary>
    private void OnBtnGetFreeClick() {
        GameMgr.gt = AdGetType.Coins;
        AdsManager.ShowRewardAds("AdGetType.Coins");

    }
    /// <summary>
    /// Indices come from Awake: 0 speed, 1 brake, 2 fuel, 3 acceleration. Any other value does
    /// nothing.
    /// </summary>
    private void OnUpClick(int i) {
        switch (i) {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
        }

    }

    /// <summary>
    /// The info and unlocked groups are hidden, and Apply is disabled until a swatch is picked. For
    /// a locked car, only a message is shown, the picker stays closed and the info panel shows again.
    /// </summary>
    private void OnBtnColorClick() {
        imgCarInfo.gameObject.SetActive(false);
        objUnLocked.gameObject.SetActive(false);
        btnApplyColor.interactable = false;
        if (CarManager.Instance.currentCar.Locked) {
            MessageWindow.Instance.ShowMessage("解锁");
            imgCarInfo.gameObject.SetActive(true);
        }
        else {
            OnBtnShowColor();
        }
        SoundManager.Instance.PlayAudio("TapOK");
        Ads.ads.showCpAd();
    }

    /// <summary>
    /// Opens the upgrade panel and hides the navigation so the car cannot change under it. imgUp
    /// slides up from 200 units below its rest point over 0.3 seconds, and the info panel moves to
    /// imgCarInfoToUpPos; the upgrade branch of Back reverses both.
    /// </summary>
    public void OnBtnShowUpClick() {

        btnGetFree.gameObject.SetActive(false);

        objUnLocked.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);
        btnPreCar.gameObject.SetActive(false);
        btnNextCar.gameObject.SetActive(false);
        imgUp.gameObject.SetActive(true);

        imgUpRct.localPosition= new Vector3(imgUpPos.x, imgUpPos.y-200, imgUpPos.z);
        UIAnimation.Instance.TransformPosition(imgUpRct, imgUpRct.localPosition, imgUpPos, 0.3f, 0);
        UIAnimation.Instance.TransformPosition(imgCarInfoRct,imgCarInfoPos, imgCarInfoToUpPos,0.3f, 0);
        Ads.ads.showCpAd();

    }
  
    /// <summary>
    /// Preview only: the swatch colour goes onto the body and spoiler materials when present and
    /// into CarManager.currentColor, and Apply becomes pressable. Nothing is saved here, and Back
    /// or a car change repaints the car with its saved colour.
    /// </summary>
    private void ColorChange(Button currentBtn) {
        btnApplyColor.interactable = true;
        if (playShare.bodyMaterial)
        {
            playShare.bodyMaterial.SetColor("_DiffuseColor", currentBtn.image.color);
        }
        if (playShare.spoilerMaterial)
        {
            playShare.spoilerMaterial.SetColor("_DiffuseColor", currentBtn.image.color);
        }
        CarManager.Instance.currentColor = currentBtn.image.color;
        SoundManager.Instance.PlayAudio("TapList");

    }
    /// <summary>
    /// A repaint costs 500 coins. On success the preview colour is saved under "STR_COLOR" plus the
    /// car id (id 3 gives "STR_COLOR3") and copied to car.color. UpdateInfo then closes the picker
    /// and shows the info panel. On failure the preview stays on the car until Back or a car
    /// change.
    /// </summary>
    private void OnBtnApplyColorClick() {
        if (PlayerManager.Instance.GetCoins(500)) {
            PreviewLabs.PlayerPrefs.SetColor("STR_COLOR"+ CarManager.Instance.currentCar.id, CarManager.Instance.currentColor);
           UpdateCoins();
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            UpdateInfo(CarManager.Instance.currentCar);
            SoundManager.Instance.PlayAudio("Painting");
            MessageWindow.Instance.ShowMessage("成功");
        }
        else {
            MessageWindow.Instance.ShowMessage("没有足够的金币");
            ShopView.Instance.ShowShopNomalPanel(0);
        }
    }
    private void OnBtnRateClick() {
        GameManager.RateGame();
    }
    private void OnBtnShareClick() {
        GameManager.ShareOther();
    }
    /// <summary>
    /// Submits the current star count before opening the leaderboard, so the shown board can
    /// include it.
    /// </summary>
    private void OnBtnRankClick() {
        GameManager.submitScore("LEADERBOARD_ID",PlayerManager.Instance.Star);
        GameManager.ShowLeaderboardsRequested();
    }
    /// <summary>
    /// Thresholds are strict. With 21 stars, the first three achievements are requested; with
    /// exactly 50, the first four. All qualifying achievements are requested again on every press.
    /// </summary>
    private void OnBtnLevelClick() {
        if (PlayerManager.Instance.Star>5) {
            GameManager.unlockAchievement("ACHIEVEMENT_ID_1");
        }
        if (PlayerManager.Instance.Star > 10) {
            GameManager.unlockAchievement("ACHIEVEMENT_ID_2");
        }
        if (PlayerManager.Instance.Star > 20) {
            GameManager.unlockAchievement("ACHIEVEMENT_ID_3");
        }
        if (PlayerManager.Instance.Star > 30) {
            GameManager.unlockAchievement("ACHIEVEMENT_ID_4");
        }
        if (PlayerManager.Instance.Star > 50) {
            GameManager.unlockAchievement("ACHIEVEMENT_ID_5");
        }
        GameManager.ShowAchievementsRequested();
    }
    private void OnBtnSetClick() {
        SetView.Instance.ShowSetting();
        SoundManager.Instance.PlayAudio("click");
        Ads.ads.showCpAd();
    }
    private void OnBtnShowSignClick()
    {
        MenuView.Instance.sign.ShowSign();
        SoundManager.Instance.PlayAudio("click");
        Ads.ads.showCpAd();

    }
    /// <summary>
    /// UpdateCoins, UpdateNos and UpdateTickets only copy the PlayerManager value into the text;
    /// callers run them after each change.
    /// </summary>
    public void UpdateCoins() {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
    }
    public void UpdateNos()
    {
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
    }
    public void UpdateTickets() {
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
    }
    /// <summary>
    /// Replaces the displayed car with a fresh instance of prefabs[id]. The AI controller is
    /// disabled and the rigidbody made kinematic so the car does not drive or fall. It is parented
    /// without keeping world position, then placed at CarPos's origin with unit scale; rotation
    /// stays as in the prefab.
    /// </summary>
    public void ShowCar(int id) //显示汽车
    {
        DestroyCar();
        GameObject car= Instantiate(GameContext.gameContext.prefabs[id].gameObject);
       
        car.GetComponent<RCC_AICarController>().enabled = false;
        CurrCarObj = car;
        Rigidbody rigidbody = CurrCarObj.GetComponent<Rigidbody>();
        rigidbody.isKinematic = true;
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// Moves obj in world space for time seconds. Example: with time 0.3 and 60 fps it takes about
    /// 18 frames. Lerp clamps t at 1 on the last step, so obj ends exactly on to.
    /// </summary>
    IEnumerator TransformPos(Transform obj, Vector3 from, Vector3 to, float time,bool hide,bool setParent) {
        float timer = 0.0f;
        while (timer < time) {
            yield return 1;
            timer += Time.deltaTime;
            obj.position = Vector3.Lerp(from, to, timer / time);
        }
        // Destroys whatever CurrCarObj refers to at this moment, not obj. The outgoing car is
        // removed only while the field still points to it, before the setParent run reassigns it.
        if (hide) {
            Destroy(CurrCarObj);
        }
        // Assigning parent directly keeps the world position just reached. Clearing moveOK here is
        // the only place navigation is re-enabled after a slide.
        if (setParent) {
            CurrCarObj = obj.gameObject;
            CurrCarObj.transform.parent = CarPos;
            moveOK=true;
        }
    }
    /// <summary>
    /// ActiveDown and DisActiveDown change CarPos only when its state differs, so calling them
    /// repeatedly does nothing extra.
    /// </summary>
    public void ActiveDown() {
        if (!CarPos.gameObject.activeSelf) {
            CarPos.gameObject.SetActive(true);
        }
    }
    public void DisActiveDown() {
        if (CarPos.gameObject.activeSelf) {
            CarPos.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The level image starts one screen width left of rest and the name one width right, and both
    /// slide back over 0.3 seconds. For example, with Screen.width 1080 and rest x 0, the level
    /// image starts at -1080. This also closes the upgrade and colour overlays, sets the currency
    /// icons, and applies Lock last.
    /// </summary>
    public void UpdateInfo(Car car) {
        imgLevelRct.localPosition= new Vector3(imgLevelPos.x - Screen.width, imgLevelPos.y, imgLevelPos.z);
        txtCarNameRct.localPosition= new Vector3(txtCarNamePos.x + Screen.width, txtCarNamePos.y, txtCarNamePos.z);
        txtCarName.text = car.name;
        txtCarCoin.text = car.price.ToString();
        UIAnimation.Instance.TransformPosition(imgLevelRct, imgLevelRct.localPosition,imgLevelPos, 0.3f, 0);
        UIAnimation.Instance.TransformPosition(txtCarNameRct, txtCarNameRct.localPosition,txtCarNamePos,0.3f, 0);
        UpdateTextCarInfo(car);
        imgLevel.sprite = carLevel[(int)car.carLevel];
       
        imgUp.gameObject.SetActive(false);
        imgColor.gameObject.SetActive(false);
        imgCarInfo.gameObject.SetActive(true);
        Sprite a = car.CoinsOrDia ? coin : dia;
        for (int i = 0; i < ConisOrDia.Length; i++) {
            ConisOrDia[i].sprite = a;
        }
        Lock = car.Locked;
    }
    /// <summary>
    /// Bars use value over a fixed cap, such as CurrentMaxSpeed 150 / 300 = 0.5. Image clamps
    /// fillAmount to 0 to 1, so values above the cap show a full bar. Levels are zero-based and
    /// shown one-based, so SpeedLevel 0 reads "Lv.1".
    /// </summary>
    public void UpdateTextCarInfo(Car car) {
        txtMaxSpeed.text = car.CurrentMaxSpeed.ToString();
        txtMaxFuel.text = car.CurrentFuel.ToString();
        txtBrake.text = car.CurrentBrake.ToString();
        txtAcc.text = car.CurrentAcc.ToString();
        imgSpeed.fillAmount = car.CurrentMaxSpeed / 300.0f;
        imgBrake.fillAmount = car.CurrentBrake / 5000.0f;
        imgFuel.fillAmount = car.CurrentFuel / 30.0f;
        imgAcc.fillAmount = car.CurrentAcc / 8000.0f;


        txtLevelSpeed.text = "Lv." + (car.SpeedLevel + 1);
        txtLevelBrake.text = "Lv." + (car.BrakeLevel + 1);
        txtLevelFuel.text = "Lv." + (car.FuelLevel + 1);
        txtLevelAcc.text = "Lv." + (car.AccLevel + 1);
        if (!car.SpeedMax) {
            txtCurrentSpeed.text = car.CurrentMaxSpeed.ToString();
            txtNextSpeed.text = car.NextMaxSpeed.ToString();
            txtSpeedUpCoins.text = car.NextSpeedCoins.ToString();
        }
        else {
            txtCurrentSpeed.text = Max;
            txtNextSpeed.text = Max;
            txtSpeedUpCoins.text = Max;
        }
        if (!car.BrakeMax) {
            txtCurrentBrake.text = car.CurrentBrake.ToString();
            txtNextBrake.text = car.NextBrake.ToString();
            txtBrakeUpCoins.text = car.NextBrakeCoins.ToString();
        }
        else {
            txtCurrentBrake.text = Max;
            txtNextBrake.text = Max;
            txtBrakeUpCoins.text = Max;
        }
        if (!car.FuelMax)
        {
            txtCurrentFuel.text = car.CurrentFuel.ToString();
            txtNextFuel.text = car.NextFuel.ToString();
            txtFuelUpCoins.text = car.NextFuelCoins.ToString();
        }
        else
        {
            txtCurrentFuel.text = Max;
            txtNextFuel.text = Max;
            txtFuelUpCoins.text = Max;
        }
        if (!car.AccMax) {
            txtCurrentAcc.text = car.CurrentAcc.ToString();
            txtNextAcc.text = car.NextAcc.ToString();
            txtAccUpCoins.text = car.NextAccCoins.ToString();
        }
        else {
            txtCurrentAcc.text = Max;
            txtNextAcc.text = Max;
            txtAccUpCoins.text = Max;
        }
    }
    /// <summary>
    /// Clearing the field after Destroy makes later calls do nothing and keeps a null check from
    /// passing on a destroyed object.
    /// </summary>
    public void DestroyCar() {
        if (null != CurrCarObj) {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }
    /// <summary>
    /// The picker and btnNext are always toggled opposite each other, so the player cannot leave
    /// the screen with a preview open.
    /// </summary>
    public void OnBtnShowColor() {
        if (imgColor.gameObject.activeSelf) {
            imgColor.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
        }
        else {
            imgColor.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Checks run in order: locked, maxed, then payment. The cost is
    /// GameData.upMaxSpeed[id][SpeedLevel], the price of going from the current level to the next,
    /// so SpeedLevel 2 charges entry [id][2]. The level rises and the texts refresh only after the
    /// charge succeeds; a failed charge opens shop panel 0.
    /// </summary>
    private void UpSpeed() {
        if (CarManager.Instance.currentCar.Locked) {
            MessageWindow.Instance.ShowMessage("解锁");
        }
        else if (CarManager.Instance.currentCar.SpeedMax) {
            MessageWindow.Instance.ShowMessage("最高等级");
        }
        else if (CarManager.Instance.currentCar.CoinsOrDia) {
            if (PlayerManager.Instance.GetCoins(GameData.upMaxSpeed[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.SpeedLevel])) {
                ++CarManager.Instance.currentCar.SpeedLevel;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessage("升级成功");
                SoundManager.Instance.PlayAudio("UpSucced");
            }
            else {
                MessageWindow.Instance.ShowMessage("没有足够的金币");
                ShopView.Instance.ShowShopNomalPanel(0);
            }

        }
        else {
            if (PlayerManager.Instance.GetTickets(GameData.upMaxSpeed[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.SpeedLevel])) {
                ++CarManager.Instance.currentCar.SpeedLevel;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessage("升级成功");
                SoundManager.Instance.PlayAudio("UpSucced");
            }
            else {
                MessageWindow.Instance.ShowMessage("没有钻石");
                ShopView.Instance.ShowShopNomalPanel(0);
            }

        }
    }
    /// <summary>
    /// Same flow as UpSpeed, charging from GameData.upBrake indexed by car id and current
    /// BrakeLevel.
    /// </summary>
    private void UpBrake() {
        if (CarManager.Instance.currentCar.Locked) {
            MessageWindow.Instance.ShowMessage("解锁");
        }
        else if (CarManager.Instance.currentCar.BrakeMax) {
            MessageWindow.Instance.ShowMessage("最高等级");
        }
        else if (CarManager.Instance.currentCar.CoinsOrDia) {
            if (PlayerManager.Instance.GetCoins(GameData.upBrake[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.BrakeLevel])) {
                ++CarManager.Instance.currentCar.BrakeLevel;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessage("升级成功");
                SoundManager.Instance.PlayAudio("UpSucced");
            }
            else {
                MessageWindow.Instance.ShowMessage("没有足够的金币");
                ShopView.Instance.ShowShopNomalPanel(0);
            }

        }
        else {
            if (PlayerManager.Instance.GetTickets(GameData.upBrake[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.BrakeLevel])) {
                ++CarManager.Instance.currentCar.BrakeLevel;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessage("升级成功");
                SoundManager.Instance.PlayAudio("UpSucced");
            }
            else {
                MessageWindow.Instance.ShowMessage("没有足够的钻石");
                ShopView.Instance.ShowShopNomalPanel(0);
            }


        }
    }
    /// <summary>
    /// Same flow as UpSpeed, charging from GameData.upFuel indexed by car id and current FuelLevel.
    /// </summary>
    private void UpFuel() {
        if (CarManager.Instance.currentCar.Locked) {
            MessageWindow.Instance.ShowMessage("解锁");
        }
        else if (CarManager.Instance.currentCar.FuelMax) {
            MessageWindow.Instance.ShowMessage("最高等级");
        }
        else if (CarManager.Instance.currentCar.CoinsOrDia) {
            if (PlayerManager.Instance.GetCoins(GameData.upFuel[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.FuelLevel])) {
                ++CarManager.Instance.currentCar.FuelLevel;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessage("升级成功");
                SoundManager.Instance.PlayAudio("UpSucced");
            }
            else {
                MessageWindow.Instance.ShowMessage("没有足够的金币");
                ShopView.Instance.ShowShopNomalPanel(0);
            }

        }
        else {
            if (PlayerManager.Instance.GetTickets(GameData.upFuel[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.FuelLevel])) {
                ++CarManager.Instance.currentCar.FuelLevel;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessage("升级成功");
                SoundManager.Instance.PlayAudio("UpSucced");
            }
            else {
                MessageWindow.Instance.ShowMessage("没有足够的钻石");
                ShopView.Instance.ShowShopNomalPanel(0);
            }


        }
    }
    /// <summary>
    /// Same flow as UpSpeed, charging from GameData.upAcc indexed by car id and current AccLevel.
    /// </summary>
    private void UpAcc() {
        if (CarManager.Instance.currentCar.Locked) {
            MessageWindow.Instance.ShowMessage("解锁");
        }
        else if (CarManager.Instance.currentCar.AccMax) {
            MessageWindow.Instance.ShowMessage("最高等级");
        }
        else if (CarManager.Instance.currentCar.CoinsOrDia) {
            if (PlayerManager.Instance.GetCoins(GameData.upAcc[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.AccLevel])) {
                ++CarManager.Instance.currentCar.AccLevel;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessage("升级成功");
                SoundManager.Instance.PlayAudio("UpSucced");
            }
            else {
                MessageWindow.Instance.ShowMessage("没有足够的金币");
                ShopView.Instance.ShowShopNomalPanel(0);
            }

        }
        else {
            if (PlayerManager.Instance.GetTickets(GameData.upAcc[CarManager.Instance.currentCar.id][CarManager.Instance.currentCar.AccLevel])) {
                ++CarManager.Instance.currentCar.AccLevel;
                UpdateTextCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                MessageWindow.Instance.ShowMessage("升级成功");
                SoundManager.Instance.PlayAudio("UpSucced");
            }
            else {
                MessageWindow.Instance.ShowMessage("没有足够的钻石");
                ShopView.Instance.ShowShopNomalPanel(0);
            }

        }
    }

    /// <summary>
    /// Non-sliding path used by ShowPanel. playShare must be taken from the new instance before
    /// ShowCarColor, which dereferences it.
    /// </summary>
    void ShowCar(int id,Car carInfo)
    {
        ShowCar(id);
        playShare = CurrCarObj.GetComponent<PlayShare>();
        ShowCarColor();
        UpdateInfo(carInfo);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    /// <summary>
    /// Sliding path. playShare comes from the incoming car at once, while CurrCarObj keeps pointing
    /// at the outgoing car until its slide ends.
    /// </summary>
    void ShowCar(int id,Car carInfo,bool next)
    {
        GameObject newCar=  ShowCar(id, next);
        playShare = newCar.GetComponent<PlayShare>();
        ShowCarColor();
        UpdateInfo(carInfo);
    }
    /// <summary>
    /// Needs a car already displayed, because CurrCarObj's transform is the slide source. Both
    /// slides last 0.3 seconds, and moveOK stays false until the incoming one finishes.
    /// </summary>
    GameObject ShowCar(int id,bool NextCar) //显示汽车
    {
        moveOK = false;
        GameObject car = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        car.GetComponent<RCC_AICarController>().enabled = false;
        Rigidbody rigidbody = car.GetComponent<Rigidbody>();
        rigidbody.isKinematic = true;
        if (NextCar) {
            car.transform.position = Pos2.position;
            car.transform.rotation = Pos2.rotation;
            car.transform.parent = Pos2;

            car.transform.localScale = Vector3.one;
            StartCoroutine(TransformPos(CurrCarObj.transform, CarPos.position, Pos1.position, 0.3f, true, false));
            StartCoroutine(TransformPos(car.transform, Pos2.position, CarPos.position, 0.3f, false, true));
        }
        else {
            car.transform.position = Pos1.position;
            car.transform.rotation = Pos1.rotation;
            car.transform.parent = Pos1;

            car.transform.localScale = Vector3.one;
            StartCoroutine(TransformPos(CurrCarObj.transform, CarPos.position, Pos2.position, 0.3f, true, false));
            StartCoroutine(TransformPos(car.transform, Pos1.position, CarPos.position, 0.3f, false, true));
        }
        return car;

    }
    /// <summary>
    /// C# evaluates arguments left to right, so GetNextCar() runs before currentCar is read for the
    /// info panel and colour.
    /// </summary>
    private void ShowNextCar() 
    {

        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.currentCar,true);
        
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    /// <summary>
    /// Mirror of ShowNextCar: GetPreCar() runs before currentCar is read, and the new car enters
    /// from Pos1.
    /// </summary>
    private void ShowPreCar() 
    {
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.currentCar,false);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }

    /// <summary>
    /// Paints the spawned car's body and spoiler with the saved colour, skipping any material that
    /// is not set, and resets currentColor to match so no preview value lingers.
    /// </summary>
    public void ShowCarColor() {

        if (playShare.bodyMaterial)
        {
            playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        }
        if (playShare.spoilerMaterial)
        {
            playShare.spoilerMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        }
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color ;
    }

    /// <summary>
    /// Starts the coroutine by its name string, so renaming the UpdateSignTime method breaks this
    /// call without a compile error.
    /// </summary>
    public void StartUpdateSignTime()
    {

        StartCoroutine("UpdateSignTime");
       
    }
}
