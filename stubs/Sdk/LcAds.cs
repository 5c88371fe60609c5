// Stand-in for the ad SDK's LcAds: only the scale factors for the ad images.
public static class LcAds
{
    public static float xScale = 1f, yScale = 1f;
}
