using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The rewarded ad that lets a player continue a round: a reward resumes play with the score kept,
/// an ad closed without one goes back to the continue prompt.
/// </summary>
public class AdsData : MonoBehaviour
{
    public static AdsData share;
    public string idRewardedAds;
    private RewardedAd rewardedAd;
    private bool daNhanThuong;
    private void Awake()
    {
        share = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        CheckRequest();
    }
    /// <summary>
    /// Requests a new ad when none is loaded; an ad shown once is used up.
    /// </summary>
    public void CheckRequest()
    {
        if (CanAds()) return;
        rewardedAd = new RewardedAd(idRewardedAds);
        rewardedAd.OnAdFailedToLoad += HandleAdFailedToLoad;
        rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        rewardedAd.OnAdClosed += HandleAdClosed;
        rewardedAd.LoadAd(new AdRequest.Builder().Build());
    }
    public bool CanAds()
    {
        return rewardedAd != null && rewardedAd.IsLoaded();
    }
    public void ShowAds()
    {
        if (CanAds())
        {
            daNhanThuong = false;
            rewardedAd.Show();
        }
    }
    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Rewarded ad failed to load: " + args.Message);
    }
    void HandleUserEarnedReward(object sender, Reward args)
    {
        daNhanThuong = true;
    }
    void HandleAdClosed(object sender, EventArgs args)
    {
        if (daNhanThuong)
        {
            GameManager.share.TiepTucGame();
        }
        else
        {
            GameManager.share.WorkWatchAds();
        }
    }
}
