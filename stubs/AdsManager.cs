// Stand-in for the ad service, which is not rebuilt: each call prints what it would show or hide.
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();

    public void showBanner_Medium()
    {
        Debug.Log("Ads: medium banner shown");
    }

    public void hideBanner_Medium()
    {
        Debug.Log("Ads: medium banner hidden");
    }

    public void hideBanner()
    {
        Debug.Log("Ads: banner hidden");
    }

    public void ShowAdmobandUnity()
    {
        Debug.Log("Ads: video ad shown");
    }

    public void ShowInterstitial()
    {
        Debug.Log("Ads: interstitial shown");
    }

    public void HideInterstitial()
    {
        Debug.Log("Ads: interstitial hidden");
    }

    /// <summary>
    /// A rewarded ad never completes here, so it grants no reward.
    /// </summary>
    public void ShowUnityAd_Rewarded()
    {
        Debug.Log("Ads: rewarded ad shown, not completed, no reward");
    }
}
