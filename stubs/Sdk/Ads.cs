// Stand-in for the ad SDK's Ads (cross-promotion ads): every call does nothing.
public class Ads
{
    public static Ads ads = new Ads();

    public void showCpAd() { }
    public void showCpAdVideo() { }
    public void showCpDelayAd() { }
}
