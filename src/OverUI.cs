/*
 * Defines the end-of-race results data and the panel that shows it. OverArgs carries the race
 * time, rank, star count and per-category times and coins, and sums the four coin fields into a
 * total. OverView wires all its buttons once in Awake through the PanelBase registration helpers.
 * Show fills the result texts from an OverArgs and reveals the settlement image, while ShowFinish
 * hides the settlement and rate images, shows the upgrade image and plays a video ad. The Garage
 * and reward-ad buttons record their choice in GameMgr static fields before loading the scene or
 * requesting the ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OverArgs : MonoBehaviour
{
    public int minute;
    public int second;
    public float millisecond;
    public int rank;
    public int star;
    public int starCoins;
    public float flyTime;
    public int flyCoins;
    public float NosTime;
    public int NosCoins;
    public float safeTime;
    public int safeCoins;
    /// <summary>
    /// Computed on each read, e.g. 10 star, 5 fly, 3 nitro and 2 safe coins give 20.
    /// </summary>
    public int allCoins => starCoins + flyCoins + NosCoins + safeCoins;
}


public class OverView : PanelBase<OverView>
{
    public MessageWindow messageWindow;
    public Button btnRank;
    public Button btnLevel;
    public Button btnShare;
    public Button btnRestart;
    public Button btnNext;
    public Button btnGetFreeNos;
    public Button btnGetFreeCoins;
    public Button btnRate;
    public Button btnRate2;
    public Button btnGame1;
    public Button btnGame2;
    public Button btnClose;
    public Button btnCloseUp;
    public Button btnGarageGift;
    public Button btnGarageNextCar;
    public Button btnGarageUpCar;
    public Text txtRank;
    public Text txtTime;
    public Text txtFlyTime;
    public Text txtFlyCoins;
    public Text txtNitroTime;
    public Text txtNitroCoins;
    public Text txtSafeTime;
    public Text txtSafeCoins;
    public Text txtCoins;
    public Image imgRate;
    public Image imgOverSettle;
    public Image imgUP;
    public Image[] stars;
    /// <summary>
    /// Calls base.Awake first so Instance is set, then adds one listener per button; every
    /// RegisterBtn call adds another listener, so wiring twice would fire handlers twice.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnRank, () => {
            // Submits the player's total star count before opening the leaderboard view.
            GameManager.submitScore("LEADERBOARD_ID_PLACEHOLDER", PlayerManager.Instance.Star);
            GameManager.ShowLeaderboardsRequested();
        });
        RegisterBtn(btnLevel, () => {
            // Thresholds are strict and checked independently, so exactly 5 stars unlocks none and
            // 21 stars unlocks the first three.
            if (PlayerManager.Instance.Star > 5)
            {
                GameManager.unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_1");
            }
            if (PlayerManager.Instance.Star > 10)
            {
                GameManager.unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_2");
            }
            if (PlayerManager.Instance.Star > 20)
            {
                GameManager.unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_3");
            }
            if (PlayerManager.Instance.Star > 30)
            {
                GameManager.unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_4");
            }
            if (PlayerManager.Instance.Star > 50)
            {
                GameManager.unlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_5");
            }
            GameManager.ShowAchievementsRequested();
        });
        RegisterBtn(btnRate, GameManager.RateGame);
        RegisterBtn(btnRate2, GameManager.RateGame);
        RegisterBtn(btnShare, GameManager.ShareOther);
        RegisterBtn(btnRestart, () => {
            // SceneManager.LoadScene finishes at the end of the frame, so the ad call after it
            // still runs.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            Ads.ads.showCpDelayAd();
        });
        RegisterBtn(btnNext, () => {
            Ads.ads.showCpDelayAd();
            SceneManager.LoadScene("Garage");
        });

        RegisterBtn(btnClose, ()=> {
            imgRate.gameObject.SetActive(false);
        });
        RegisterBtn(btnCloseUp, () => {
            imgUP.gameObject.SetActive(false);
        });
        // The number is the Garage screen to open (BackPanel): the special offer or the cars view.
        RegisterBtn(btnGarageGift, OnBtnGarageClick, (int)BackPanel.Gift);
        RegisterBtn(btnGarageNextCar, () => {
            // Moves CarManager to the next car before opening the Garage on the cars view.
            CarManager.Instance.GetNextCar();
            OnBtnGarageClick((int)BackPanel.Cars);
        });
        RegisterBtn(btnGarageUpCar, OnBtnGarageClick, (int)BackPanel.Cars);

        // Both reward buttons share one handler; 0 asks for nitro and 1 for coins.
        RegisterBtn(btnGetFreeNos, OnBtnGetFreeNosClick, 0);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeNosClick, 1);
        RegisterBtn(btnGame1, OnBtnGameClick, 1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);
        messageWindow.Init();
    }
    /// <summary>
    /// Stores the target Garage screen in the static GameMgr.bp before the Garage scene loads.
    /// </summary>
    void OnBtnGarageClick(int backPanel)
    {
        GameMgr.bp = (BackPanel)backPanel;
        SceneManager.LoadScene("Garage");
    }
    /// <summary>
    /// Numbers other than 1 or 2 do nothing.
    /// </summary>
    void OnBtnGameClick(int i)
    {
        switch (i)
        {
            case 1:
                GameManager.OpenDownload("com.racing.in.bar.c");
                break;
            case 2:
                GameManager.OpenDownload("com.racing.traffic.moto.d");
                break;
        }
    }
    /// <summary>
    /// Sets GameMgr.gt to the reward type before requesting the rewarded ad with a matching label;
    /// values other than 0 and 1 do nothing.
    /// </summary>
    void OnBtnGetFreeNosClick(int adtype)
    {
        switch (adtype)
        {
            case 0:
                GameMgr.gt = AdGetType.Nos;
                AdsManager.ShowRewardAds("AdGetType.Nos");
                break;
            case 1:
                GameMgr.gt = AdGetType.Coins;
                AdsManager.ShowRewardAds("AdGetType.Coins");
                break;
        }
    }
    public void Show(OverArgs oa)
    {
        UIGameObject.SetActive(true);
        string s = ":";
        string d = "00";
        // Precondition: oa.star is at most stars.Length, or indexing throws; star images not
        // reached keep their existing colour.
        for (int i = 0; i < oa.star; i++)
        {
            stars[i].color = Color.white;
        }
        txtRank.text = oa.rank.ToString();
        // Builds mm:ss:ff with two-digit padding, e.g. minute 1, second 5, millisecond 7.4 gives
        // 01:05:07, since the "00" format rounds the float.
        txtTime.text = oa.minute.ToString(d) + s + oa.second.ToString(d) + s + oa.millisecond.ToString(d);
        // Float times use the same "00" format, so they show rounded whole numbers, e.g. 3.6 shows
        // 04.
        txtFlyTime.text = oa.flyTime.ToString(d);
        txtFlyCoins.text = oa.flyCoins.ToString();
        txtNitroTime.text = oa.NosTime.ToString(d);
        txtNitroCoins.text = oa.NosCoins.ToString();
        txtSafeTime.text = oa.safeTime.ToString(d);
        txtSafeCoins.text = oa.safeCoins.ToString();
        txtCoins.text = oa.allCoins.ToString();
        // Shows the settlement image and hides the upgrade prompt, the reverse of ShowFinish.
        imgOverSettle.gameObject.SetActive(true);
        imgUP.gameObject.SetActive(false);
    }
    /// <summary>
    /// Opens the panel on the upgrade prompt without touching any result text, then plays a video
    /// ad.
    /// </summary>
    public void ShowFinish()
    {
        UIGameObject.SetActive(true);
        imgOverSettle.gameObject.SetActive(false);
        imgRate.gameObject.SetActive(false);
        imgUP.gameObject.SetActive(true);
        Ads.ads.showCpAdVideo();
    }


}
