using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the rewarded video ads and keeps whether the player bought their removal.
/// </summary>
public class AdManager : Singleton<AdManager>
{
    [SerializeField] string gameId;
    [SerializeField] string rewardedPlacement = "rewardedVideo";
    [SerializeField] bool testMode;

    public bool RemoveAds {
        get { return PlayerPrefs.GetInt("RemoveAds") == 1; }
        set { PlayerPrefs.SetInt("RemoveAds", value ? 1 : 0); }
    }

    public bool RewardedAvailable {
        get { return Advertisement.IsReady(rewardedPlacement); }
    }

    void Awake() {
        Advertisement.Initialize(gameId, testMode);
    }

    /// <summary>
    /// Calls back only when the ad was watched to the end; with no ad ready nothing happens.
    /// </summary>
    public void ShowRewardedVideoAd(Action onFinished) {
        if (!RewardedAvailable) return;
        ShowOptions options = new ShowOptions();
        options.resultCallback = result => {
            if (result == ShowResult.Finished && onFinished != null) onFinished();
        };
        Advertisement.Show(rewardedPlacement, options);
    }
}
