using UnityEngine;
using UnityEngine.Purchasing;
using System;

/// <summary>
/// Holds run distance, objectives, best distance and coins. All but the current run are persisted.
/// </summary>
public class Stats : Singleton<Stats>
{
    /// <summary>
    /// Coins per distance unit. For example, 500 units at 0.2 gives 100 coins.
    /// </summary>
    [SerializeField]
    [Range(0,1f)]
    float moneyRatio;

    float distanceCovered;
    int earning;
    int iapAmount;

    public Action OnMaxDistanceCovered;
    public Action OnObjectiveCompleted;

    public float MaxHeight;

    private void Awake()
    {
        // Reading DistanceToCover on first launch seeds it to 200.
        GameManager.Instance.ObjectiveText = DistanceToCover.ToString();
    }

    public int TimesPlayed
    {
        get { return PlayerPrefs.GetInt("PlayCount"); }
        set { PlayerPrefs.SetInt("PlayCount", value);
        }
    }

    public float DistanceCovered
    {
        get { return distanceCovered; }
        set
        {
            distanceCovered = value;

            // New max distance
            if (distanceCovered > MaxDistanceCovered)
                MaxDistanceCovered = distanceCovered;

            // Objective Achieved
            if (distanceCovered > DistanceToCover)
                DistanceToCover += (DistanceToCover < 1000) ? 400 : 1000;
        }
    }

    // Get set for max distance.
    public float MaxDistanceCovered
    {
        get { return PlayerPrefs.GetFloat("BestDistance"); }

        set
        {
            PlayerPrefs.SetFloat("BestDistance", value);

            // Update UI
            GameManager.Instance.HighScoreText = ((int)MaxDistanceCovered).ToString();

            // Store highest score.
            Leaderboards.Instance.AddScoreToLeaderBorad((int)MaxDistanceCovered);

            // Action to encourage player to play for highest distance.
            if(OnMaxDistanceCovered != null)
                OnMaxDistanceCovered();
        }
    }

    public float DistanceToCover
    {
        get {
            // On first read this writes the default, which also fires OnObjectiveCompleted.
            if(!PlayerPrefs.HasKey("DistanceToCover"))
                DistanceToCover = 200f;

            return PlayerPrefs.GetFloat("DistanceToCover"); }

        set
        {
            PlayerPrefs.SetFloat("DistanceToCover", value);

            // update the  objective.
            if (OnObjectiveCompleted != null)
                OnObjectiveCompleted();
        }
    }

    // Currency business.
    public int Coins
    {
        get { return PlayerPrefs.GetInt("Coins"); }

        // No lower bound is enforced. Every write refreshes the counter and rechecks the
        // notification.
        set { PlayerPrefs.SetInt("Coins", value);

            // Display the Coins
            GameManager.Instance.CoinsCounter = Coins.ToString();

            // Check if we can unlock an item with it, if yes, till we see notification show - enable it and save it.
            bool possible = UpgradeSystem.Instance.UpgradePossible(Coins);

            // The badge is raised only once while the saved flag stays set.
            if(possible && !NotificationShownOnce)
            {
                NotificationShownOnce = true;
                GameManager.Instance.ToggleNotificationBadges(true);
            }
        }
    }

    // Flag to save the status of the notification
    bool NotificationShownOnce
    {
        // Any stored value of 1 or more counts as shown.
        get { return PlayerPrefs.GetInt("NotificationCount") >=1; }
        set { PlayerPrefs.SetInt("NotificationCount", value ? 1 : 0); }
    }

    // Set amount for current IAP.
    public void SetBundleAmount(int amount)
    {
        // Must be called before the purchase completes, because OnPurhcaseSuccess credits this
        // amount.
        iapAmount = amount;
    }

    // Listener - Level completed screen.
    public void OnCoinsCollectPress(bool doubleTheAmount)
    {
        // Update the objective text.
        GameManager.Instance.ObjectiveText = DistanceToCover.ToString();

        // Play coins collect SFX.
        if (!doubleTheAmount) {
            SoundManager.Instance.PlayOneShot(SFX_TYPE.Collect);
            // Truncated to whole coins. For example, 333 × 0.25 gives 83.
            Coins += (int)(DistanceCovered * moneyRatio);
        }

        // if eligible, show ad in exchange for double coins.
        else if(AdManager.Instance.RewardedAvailable)
            AdManager.Instance.ShowRewardedVideoAd(DoubleCoins);

    }


    // Listener for IAP success
    public void OnPurhcaseSuccess(Product product)
    {
        Coins += iapAmount;
    }

    // Listener for IAP failure
    public void OnPurchaseFailure(Product product, PurchaseFailureReason reason)
    {
    }

    // Ad success action.
    private void DoubleCoins()
    {
        // Play coins collect SFX.
        SoundManager.Instance.PlayOneShot(SFX_TYPE.Collect);
        // Doubling happens after truncation. For example, 333 × 0.25 becomes 83, then 166.
        Coins += (int)(DistanceCovered * moneyRatio) * 2;
    }

    // Calculate the earning according to the distance covered and show it on the game screen.
    void CalculateEarning(int distanceCovered, Vector3 position)
    {
        // Uses the same formula as the single collect reward, so the figure shown matches what is
        // credited.
        earning = (int)(DistanceCovered * moneyRatio);
        GameManager.Instance.EarningCounter = earning.ToString();
    }

    void OnEnable()
    {
        Player.Instance.OnBallToRest += CalculateEarning;
    }

    private void OnDisable()
    {
        // Player may already be destroyed during teardown, so unsubscribe only if it still exists.
        if(Player.Instance)
            Player.Instance.OnBallToRest -= CalculateEarning;
    }
}
