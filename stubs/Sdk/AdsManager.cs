// Stand-in for the ad SDK's AdsManager: no ads are shown; full-screen ads "close" at once, reward ads count as watched.
using System;

public static class AdsManager
{
    public static bool removeAds;
    public static bool resumeAd;
    public static bool bannerShown;

    public static void SetRemoveAds(bool remove) { removeAds = remove; }
    public static void SetResumeAd(bool resume) { resumeAd = resume; }
    public static void ShowBanner() { bannerShown = true; }
    public static void HideBanner() { bannerShown = false; }

    public static void ShowFullAds(Action action)
    {
        if (action != null)
        {
            action();
        }
    }

    public static void ShowFullAdsNoAdLc(Action action)
    {
        if (action != null)
        {
            action();
        }
    }

    public static void ShowRewardAds(string item)
    {
        if (GameInterface.gameInterface != null)
        {
            GameInterface.gameInterface.Reward(item);
        }
    }
}
