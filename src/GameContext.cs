/*
 * Keeps one game object alive across scene loads that builds the game's managers once at startup
 * and applies purchase results. Awake lets only the first instance survive, then creates the
 * interface, car, player, settings, map, game and resource managers. In test mode it also unlocks
 * every car, map and player tier. Start runs after Awake and passes the stored ad-removal flag to
 * the ad system. GetDia turns a product id into a reward, shows a message, then refreshes the cars
 * and shop panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameContext : MonoBehaviour {
    public static GameContext gameContext;
    public bool isTest;
    public PlayShare[] prefabs;
    public GameObject[] AICars;

    static Dictionary<string, int> cs;

    void Awake () {
        // When a GameContext already exists, as after reloading a scene that holds this object,
        // the new copy destroys itself and returns before building anything, so the managers are
        // created once per run.
        if (gameContext) {
            Destroy (gameObject);
            return;
        }
        DontDestroyOnLoad (gameObject);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        gameContext = this;
        GameManager.SetPackage ("com.city.real.drift.racing.driving.iracing");
        GameInterface gameInterface = new GameInterfaceImp ();
        // The implementation is registered by passing itself to its own SetInterface call.
        gameInterface.SetInterface (gameInterface);
        // The car prefabs assigned in the inspector go to CarManager, whose cars list the test
        // loop below walks.
        CarManager cm = new CarManager (prefabs);
        PlayerManager pm = new PlayerManager ();
        new SetManager ();
        MapManager mapManager = new MapManager ();
        new GameMgr ();
        new ResManager ();

        // Test mode clears the lock on every car, every map and each of the five player tiers.
        if (isTest) {
            for (int j = 0; j < cm.cars.Count; j++) {
                cm.cars[j].Locked = false;
            }
            for (int j = 0; j < mapManager.mapList.Count; j++) {
                mapManager.mapList[j].Locked = false;
            }
            pm.AmateurLocked = false;
            pm.UrbanLocked = false;
            pm.ClubLocked = false;
            pm.ProfessionalLocked = false;
            pm.ClassicLocked = false;
        }
      
        // SoundManager must sit on this same GameObject; otherwise GetComponent returns null and
        // the Init call throws.
        gameObject.GetComponent<SoundManager> ().Init ();
      
    }

    // Use this for initialization
    void Start () {
        AdsManager.SetRemoveAds(PlayerManager.Instance.RemoveAds);
    }

    /// <summary>
    /// Takes a product id and grants the matching reward; an id matching no case grants nothing,
    /// but the two panel refreshes at the end still run.
    /// </summary>
    public void GetDia (string str) {
        string str0 = "获得 ";
        string str1 = " 钻石";
        // For the diamond ids, the amount credited and shown comes from GameData.diamonds by
        // position, not from the number in the id: "210.diamonds" adds GameData.diamonds[1]
        // through AddTickets.
        switch (str) {
            case "100.diamonds":
                MessageWindow.Instance.ShowMessage (str0 + GameData.diamonds[0] + str1);
                PlayerManager.Instance.AddTickets (GameData.diamonds[0]);
                break;
            case "210.diamonds":
                MessageWindow.Instance.ShowMessage (str0 + GameData.diamonds[1] + str1);
                PlayerManager.Instance.AddTickets (GameData.diamonds[1]);
                break;
            case "340.diamonds":
                MessageWindow.Instance.ShowMessage (str0 + GameData.diamonds[2] + str1);
                PlayerManager.Instance.AddTickets (GameData.diamonds[2]);
                break;
            case "600.diamonds":
                MessageWindow.Instance.ShowMessage (str0 + GameData.diamonds[3] + str1);
                PlayerManager.Instance.AddTickets (GameData.diamonds[3]);
                break;
            case "950.diamonds":
                MessageWindow.Instance.ShowMessage (str0 + GameData.diamonds[4] + str1);
                PlayerManager.Instance.AddTickets (GameData.diamonds[4]);
                break;
            case "2000.diamonds":
                MessageWindow.Instance.ShowMessage (str0 + GameData.diamonds[5] + str1);
                PlayerManager.Instance.AddTickets (GameData.diamonds[5]);
                break;
            case "3500.diamonds":
                MessageWindow.Instance.ShowMessage (str0 + GameData.diamonds[6] + str1);
                PlayerManager.Instance.AddTickets (GameData.diamonds[6]);
                break;
            case "7500.diamonds":
                MessageWindow.Instance.ShowMessage (str0 + GameData.diamonds[7] + str1);
                PlayerManager.Instance.AddTickets (GameData.diamonds[7]);
                break;
            case "removeads":
                PlayerManager.Instance.RemoveAds = true;
                AdsManager.SetRemoveAds(true);
                MessageWindow.Instance.ShowMessage ("RemoveAds Successfully");
                break;
            // Unlocks cars at indices 4 and 6 and selects car 6, so the car list needs at least
            // seven entries; gift2 likewise needs at least thirteen.
            case "gift1":
                CarManager.Instance.cars[4].Locked = false;
                CarManager.Instance.cars[6].Locked = false;
                CarManager.Instance.currentCar = CarManager.Instance.cars[6];
                PlayerManager.Instance.Gift0 = true;
                MessageWindow.Instance.ShowMessage ("获取礼包");
                break;
            case "gift2":
                CarManager.Instance.cars[8].Locked = false;
                CarManager.Instance.cars[10].Locked = false;
                CarManager.Instance.cars[12].Locked = false;
                CarManager.Instance.currentCar = CarManager.Instance.cars[12];
                PlayerManager.Instance.Gift1 = true;
                MessageWindow.Instance.ShowMessage ("获取礼包");
                break;
            case "gift3":
                for (int i = 0; i < CarManager.Instance.cars.Count; i++) {
                    CarManager.Instance.cars[i].Locked = false;
                }
                // Selects the last car in the list after everything is unlocked, and sets all
                // three gift flags.
                CarManager.Instance.currentCar = CarManager.Instance.cars[CarManager.Instance.cars.Count - 1];
                PlayerManager.Instance.Gift0 = true;
                PlayerManager.Instance.Gift1 = true;
                PlayerManager.Instance.Gift2 = true;
                MessageWindow.Instance.ShowMessage ("获得所有车和礼包");
                break;
            case "30.nos":
                PlayerManager.Instance.AddNos (30);
                // The nitro cases credit the nitro first and show a message only when a
                // MessageWindow exists.
                if (MessageWindow.Instance != null) {
                    MessageWindow.Instance.ShowMessage ("Get 30 Nos");
                }
                break;
            case "75.nos":
                PlayerManager.Instance.AddNos (75);
                if (MessageWindow.Instance != null) {
                    MessageWindow.Instance.ShowMessage ("Get 75 Nos");
                }
                break;
            case "150.nos":
                PlayerManager.Instance.AddNos (150);
                if (MessageWindow.Instance != null) {
                    MessageWindow.Instance.ShowMessage ("Get 150 Nos");
                }
                break;
        }
        // Runs after every case so the ticket count and shop state shown match the new values.
        PanelBase<CarsView>.Instance.UpdateTickets ();
        PanelBase<ShopView>.Instance.UpdateShopInfo ();
    }

}
