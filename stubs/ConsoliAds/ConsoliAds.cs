// Stand-in for ConsoliAds: the ad service, logging each call instead of showing ads.
using UnityEngine;

public class ConsoliAds
{
    static ConsoliAds instance;
    public bool rewardedVideoAvailable;

    public static ConsoliAds Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ConsoliAds();
            }
            return instance;
        }
    }

    public void ShowInterstitial(int placement)
    {
        Debug.Log("ConsoliAds.ShowInterstitial " + placement);
    }

    public void ShowBanner(int placement)
    {
        Debug.Log("ConsoliAds.ShowBanner " + placement);
    }

    public void HideBanner()
    {
        Debug.Log("ConsoliAds.HideBanner");
    }

    public void LoadRewarded(int placement)
    {
        Debug.Log("ConsoliAds.LoadRewarded " + placement);
    }

    public void ShowRewardedVideo(int placement)
    {
        Debug.Log("ConsoliAds.ShowRewardedVideo " + placement);
    }

    public bool IsRewardedVideoAvailable(int placement)
    {
        return rewardedVideoAvailable;
    }
}

public static class AdPlacement
{
    public const int Default = 0;
}

public static class Reward
{
    public const int HeroUnlock = 1;
}
