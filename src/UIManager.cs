using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Where all the UI is controlled from
/// </summary>
public class UIManager : MonoBehaviour
{
    #region public
    /// <summary>
    /// sets the text of the coins counter
    /// </summary>
    public string CoinsCounter 
    { 
        set => coinsCounterText.text = value; 
    }
    /// <summary>
    /// text that displays the distance to cover
    /// </summary>
    public string ObjectiveText
    {
        set => objectiveText.text = "Cover <color=orange>" + value + "</color> meters";
    }
    /// <summary>
    /// text that displays the amount of coins earned
    /// </summary>
    public string EarningText
    {
        set => coinsEarnedText.text = "You earned <color=orange>" + value + "</color> coins.";
    }
    /// <summary>
    /// text that displays the top distance covered
    /// </summary>
    public string HighScoreText
    {
        set => highScoreText.text = "Best: <color=orange>" + value + "m</color>";
    }

    public void MoreGames() => Application.OpenURL("https://play.example/store/apps/dev?id=0000000000000000000");
    #endregion

    #region Private Variables
    [SerializeField] AnimationCurve curve;
    [SerializeField] Text objectiveText, highScoreText, coinsEarnedText;
    [SerializeField] Text coinsCounterText, distanceSoFarText;
    [SerializeField] Text descriptionText, requirementText, randomUpgradeText;
    [SerializeField] Button doubleCoinsButton, unlockAllButton, removeAdsButton;
    [SerializeField] RectTransform distanceMeter, distanceMarker;
    [SerializeField] GameObject sharePanel, mainMenuPanel, gameOverPanel; 
    [SerializeField] GameObject tutorialPanel, highScoreVFX, swipeTutorial; 
    [SerializeField] Rate ratePanel;
    [SerializeField] EasyAnimate rewardPanel, randomUpgradePanel;
    [SerializeField] UpgradeTab[] tabsMainMenu, tabsGameplay;
    [SerializeField] Sprite[] onSprites, offSprites;
    [SerializeField] Image[] audioImages;
    [SerializeField] RectTransform[] buttons;
    [SerializeField] Button[] iapButtons;
    [SerializeField] GameObject[] shopItems;
    [SerializeField] GameObject[] normalItems;
    [SerializeField] NotificationBadge[] badges;
    int rateCounter, upgradeCounter;
    bool highScoreRound, objectiveCompletedRound;
    UpgrageTypes upgradeType;
    RectTransform distanceDot;
    Vector2 dotLimits;
    /// <summary>
    /// which item to present in the shop
    /// </summary>
    ItemType itemType;
    bool isFree;
    #endregion

    #region Unity Message
    void Awake()
    {
        float height = distanceMeter.rect.height;
        distanceDot = distanceMeter.transform.GetChild(0).GetComponent<RectTransform>();
        // The dot travels along the meter from 50 units above the bottom to 10 units below the
        // top, so with a height of 300 it spans 50 to 290.
        dotLimits = new Vector2(50, height - 10);
        coinsCounterText.text = Stats.Instance.Coins.ToString();
        //initialize our UI. otherwise, it will blink before running the fading.
        HighScoreText = ((int)Stats.Instance.MaxDistanceCovered).ToString();
        unlockAllButton.interactable = !Shop.Instance.UnlockAll;
        removeAdsButton.interactable = !AdManager.Instance.RemoveAds;
        distanceSoFarText.text = "0m";
        Tabs();
    }
    /// <summary>
    /// shows the main menu panel when the home button is pressed
    /// </summary>
    /// <param name="ratio"></param>
    void ShowMainMenuPanel(float ratio)
    {
        // Ratio is the fade progress reported by the home button; the menu appears only once it
        // has dropped to 0.2 or less, so it pops in late in the fade.
        if(ratio <= 0.2f)
        {
            // Putting the meter back to zero before the menu shows means the last round's distance
            // never reaches it.
            UpdateDistanceMeter(0, 100);
            mainMenuPanel.SetActive(true);
        }
    }
    /// <summary>
    /// moves the distance dot and updates the distance text
    /// </summary>
    /// <param name="distance"></param>
    /// <param name="distanceToCover"></param>
    void UpdateDistanceMeter(float distance, float distanceToCover)
    {
        //get ratio from ball to goal
        float ratio = Mathf.Clamp01(distance / distanceToCover);
        // A ratio of 0.5 on a 300 high meter puts the dot at 50 + 0.5 * 240 = 170.
        distanceDot.anchoredPosition = Vector2.Lerp(Vector2.up * dotLimits.x, Vector2.up * dotLimits.y, ratio);
        distanceSoFarText.text = (int)distance + "m";
    }
    void ResetTheCounter()
    {
        print("ResetTheCounter");
        // Marks the round so the free upgrade offer in ShowGameOverPanel is skipped and its
        // counter restarts.
        objectiveCompletedRound = true;
    }
    void ShowDistanceMarker(int distance, Vector3 ballPosition)
    {
        distanceMarker.position = ballPosition;
        distanceMarker.GetComponentInChildren<Text>().text = distance + "m";
        StartCoroutine(AnimateDistanceMarker(distance, ballPosition));
    }
    void ShowNewBestVFX()
    {
        print("ShowNewBestVFX");
        // Read by AnimateDistanceMarker to decide whether to capture a share screenshot this
        // round.
        highScoreRound = true;
        SoundManager.Instance.PlayOneShot(SFX_TYPE.Best);
        highScoreVFX.SetActive(true);
        highScoreVFX.GetComponentInChildren<Text>().text = "New Best: <color=orange>" + ((int)Stats.Instance.MaxDistanceCovered).ToString() + "</color>";
    }
    /// <summary>
    /// shows game over panel with a delay, giving time for other elements to be prepared
    /// </summary>
    /// <returns></returns>
    IEnumerator AnimateDistanceMarker(int distance, Vector3 ballPosition)
    {
        print("AnimateDistanceMarker");
        float limit = 1.5f;
        float elapsed = 0;
        distanceMarker.gameObject.SetActive(true);
        while(elapsed <= limit)
        {
            // Runs at 1.5 times real speed, so the 1.5 limit passes in about one second.
            elapsed += Time.deltaTime * 1.5f;
            // LerpUnclamped lets a curve that overshoots past 1 make the marker pop larger than
            // 0.1 for a moment.
            distanceMarker.localScale = Vector3.LerpUnclamped(Vector3.zero, Vector3.one * 0.1f, curve.Evaluate(Mathf.Clamp01(elapsed / limit)));
            yield return null;
        }
        // The screenshot is taken while the marker is at full size and only when there is a
        // connection to share over.
        if(highScoreRound && Application.internetReachability != NetworkReachability.NotReachable)
            StartCoroutine(WaitAndCaptureScreenForSharing());
        elapsed = 0;
        limit = 0.35f;
        yield return new WaitForSeconds(0.75f);
        while (elapsed <= limit)
        {
            elapsed += Time.deltaTime * 1.5f;
            distanceMarker.localScale = Vector3.LerpUnclamped(Vector3.one * 0.1f, Vector3.zero, Mathf.Clamp01(elapsed / limit));
            yield return null;
        }
        // Cleared here so the next round starts with no high score flag.
        highScoreRound = false;
        highScoreVFX.SetActive(false);
        ShowGameOverPanel();
    }
    /// <summary>
    /// captures a shot of the screen to later share it
    /// </summary>
    IEnumerator WaitAndCaptureScreenForSharing()
    {
        // Reading the screen is only reliable after the frame has finished rendering.
        yield return new WaitForEndOfFrame();
        SocialShare.Instance.CaptureScreenShot();
        sharePanel.SetActive(true);
    }
    /// <summary>
    /// shows the game over panel after checking for some extra thins to show
    /// </summary>
    void ShowGameOverPanel()
    {
        print("ShowGameOverPanel");
        //if we havent done it lets show the EnjoyingGame panel
        rateCounter++;
        upgradeCounter++;
        // Every fifth game over, when online, brings up the rate prompt and then the count starts
        // over.
        if (rateCounter >= 5 && Application.internetReachability != NetworkReachability.NotReachable)
        {
            rateCounter = 0;
            ratePanel.ShowEnjoyingPopUp();
        }
        // Every tenth game over in a row without a completed objective offers a free upgrade,
        // provided a rewarded ad can be shown.
        if(upgradeCounter >= 10 && !objectiveCompletedRound && AdManager.Instance.RewardedAvailable)
        {
            upgradeCounter = 0;
            UpgradeRandomly();
        }
        // A completed objective always zeroes the upgrade counter, whatever else happened above.
        if (objectiveCompletedRound)
        {
            upgradeCounter = 0;
            objectiveCompletedRound = false;
        }
        doubleCoinsButton.interactable = AdManager.Instance.RewardedAvailable;
        gameOverPanel.SetActive(true);
    }
    void ShowSwipeTutorial(float force, bool perfect)
    {
        // Only the first few plays get the swipe tutorial.
        if (Stats.Instance.TimesPlayed > 2)
            return;
        StartCoroutine(WaitAndShowTutorial());
    }
    public void DiscarSwipeTutorial()
    {
        // Undoes the pause that WaitAndShowTutorial set.
        Time.timeScale = 1;
    }
    IEnumerator WaitAndShowTutorial()
    {
        yield return new WaitForSeconds(1.5f);
        swipeTutorial.SetActive(true);
        // Pauses the game; WaitForSeconds above runs on scaled time, so the delay has to come
        // first or it would never end.
        Time.timeScale = 0;
    }
    /// <summary>
    /// this is how we discard the pause menu notificaion
    /// </summary>
    public void DisablePauseBadge()
    {
        if(badges[0].gameObject.activeSelf)
            badges[0].gameObject.SetActive(false);
    }
    /// <summary>
    /// sets the counter to 0 everytime you shot the ball
    /// </summary>
    public void ResetDistanceMeter()
    {
        // A target of 1 stops the division by zero; a distance of 0 gives a ratio of 0 whatever
        // the target.
        UpdateDistanceMeter(0, 1);
    }
    /// <summary>
    /// starts or stop the tutorial
    /// </summary>
    /// <param name="state"></param>
    public void Tutorial(bool state)
    {
        tutorialPanel.SetActive(state);
    }
    /// <summary>
    /// hides removeads button after the user purchase it.
    /// </summary>
    public void OnPurchaseSuccess()
    {
        unlockAllButton.interactable = !Shop.Instance.UnlockAll;
        removeAdsButton.interactable = !AdManager.Instance.RemoveAds;
        //since ads and unock all characters both remove ads, lets check both
        foreach (Button button in iapButtons)
        {
            // Each IAP button is greyed out only when unlock all has been bought.
            button.interactable = !Shop.Instance.UnlockAll;
        }
    }
    /// <summary>
    /// UI event: what to do when an upgrade success
    /// </summary>
    /// <param name="strength"></param>
    /// <param name="friction"></param>
    /// <param name="bounciness"></param>
    void OnDidUpgrade(Upgradeable strength, Upgradeable friction, Upgradeable bounciness)
    {  
        // A successful upgrade uses up any free upgrade the player earned from an ad.
        isFree = false;
        Tabs(); //updating tabs
    }
    /// <summary>
    /// UI event: when user clicks upgrade tabs
    /// </summary>
    /// <param name="index"></param>
    public void Tab(int index)
    {
        foreach (RectTransform button in buttons)
        {
            button.localScale = Vector3.one;
        }
        // The chosen tab is shown slightly smaller to mark it as picked.
        buttons[index].localScale = Vector3.one * 0.9f;
        //text that shows below image that describes what the user is upgrading
        //0 BOUNCINESS, 1 FRICTION, 2 STRENGTH
        upgradeType = (UpgrageTypes)index;
        Upgradeable upgrade = UpgradeSystem.Instance.GetUpgradeable(upgradeType);
        requirementText.text = upgrade.Price.ToString();
        // Shows the stored value plus 10, the amount a single upgrade adds.
        descriptionText.text = "Increase this ability by " + (upgrade.Value + 10) + "%";
    }
    /// <summary>
    /// update the upgrade tabs
    /// </summary>
    public void Tabs()
    {
        //update the tabs and descriptions from upgradeSystem
        for(int i = 0; i < 3; i++)
        {
            UpgradeTab tabMainMenu = tabsMainMenu[i];
            UpgradeTab tabGameplay = tabsGameplay[i];
            // The main menu tab's type is used for both tabs at the same index.
            Upgradeable upgrade = UpgradeSystem.Instance.GetUpgradeable(tabMainMenu.type);
            tabMainMenu.UpdateUI(upgrade.Value + 10 + "%", upgrade.Price.ToString());
            tabGameplay.UpdateUI(upgrade.Value + 10 + "%", upgrade.Price.ToString());
        }
    }
    /// <summary>
    /// UI event: when the user clicks for an upgrade at the tab panel
    /// </summary>
    public void TryUpgrade()
    {
        // Whether this upgrade is free depends on isFree, which is set by the ad flow.
        UpgradeSystem.Instance.TryUpgradeAbility(upgradeType, isFree);
    }
    /// <summary>
    /// UI: try to upgrade via UI buttons on gameplay
    /// </summary>
    /// <param name="index"></param>
    public void TryUpgrade(int index)
    {
        UpgradeSystem.Instance.TryUpgradeAbility((UpgrageTypes)index, false);
    }
    /// <summary>
    /// UI event: controls pause
    /// </summary>
    /// <param name="pause"></param>
    public void TogglePause(bool pause)
    {
        Time.timeScale = (pause) ? 0 : 1;
    }
    /// <summary>
    /// UI event: quits the application
    /// </summary>
    public void Exit()
    {
        Application.Quit();   
    }
    /// <summary>
    /// UI event: when clicks at the shop button
    /// </summary>
    /// <param name="itemType"></param>
    public void OnShopButtonClicked(int itemType)
    {
        this.itemType = (ItemType)itemType;
        // The shop opens while the flash has the screen covered, which hides the swap of panels.
        Fader.Instance.Flash(0.5f, 2, OpenShop);
    }
    /// <summary>
    /// shows the shop items and opens the shop on the chosen item type
    /// </summary>
    void OpenShop()
    {
        foreach (GameObject item in normalItems)
        {
            item.SetActive(false);
        }
        foreach(GameObject item in shopItems)
        {
            item.SetActive(true);
        }
        Shop.Instance.OpenShop(itemType);
    }
    /// <summary>
    /// UI Event: when clicks at the back button
    /// </summary>
    public void OnBackToMainClicked()
    {
        Fader.Instance.Flash(0.5f, 2, GoBackToMainMenu);
    }
    /// <summary>
    /// UI event: when clicks at the back button
    /// </summary>
    void GoBackToMainMenu()
    {
        foreach (GameObject item in normalItems)
        {
            item.SetActive(true);
        }
        foreach (GameObject item in shopItems)
        {
            item.SetActive(false);
        }
    }
    /// <summary>
    /// UI event: changes the sprite images depending on which is active
    /// </summary>
    /// <param name="musicState"></param>
    /// <param name="sfxState"></param>
    public void ToggleAudioIcons(bool musicState, bool sfxState)
    {
        // Image slots 0 and 1 show music and slots 2 and 3 show sound effects; a true state shows
        // the off sprite.
        for (int i = 0; i <= 1; i++ )
        {
            audioImages[i].sprite = (musicState) ? offSprites[0] : onSprites[0];
        }
        for (int i = 2; i <= 3; i++)
        {
            audioImages[i].sprite = (sfxState) ? offSprites[1] : onSprites[1];
        }
    }
    /// <summary>
    /// UI event: shows the notification badge above buttons
    /// </summary>
    /// <param name="state"></param>
    public void ToggleNotificationBadges(bool state)
    {
        foreach (NotificationBadge badge in badges)
        {
            badge.Animate(state);
        }
    }
    /// <summary>
    /// UI event: let the user watch a video to get a random free upgrade
    /// </summary>
    public void VideoAdToUpgrade()
    {
        //hey nice person watching ads :) have a free upgrade.
        isFree = false;
        // When no ad can be shown, isFree stays false and nothing else happens.
        if (AdManager.Instance.RewardedAvailable)
        {
            // Once the ad finishes, the upgrade goes through for free on the current upgradeType.
            AdManager.Instance.ShowRewardedVideoAd(() => { isFree = true; TryUpgrade(); });
        }
    }
    /// <summary>
    /// UI event: let the user watch a video to get a coin reward
    /// </summary>
    public void OnRewardedVideoClicked()
    {
        AdManager.Instance.ShowRewardedVideoAd(RewardCoins);
    }
    /// <summary>
    /// UI event: when the user watch a video to get a coin reward
    /// </summary>
    void RewardCoins()
    {
        rewardPanel.Animate();
        // Adds 50 coins for each ad watched to the end.
        Stats.Instance.Coins += 50;
    }
    /// <summary>
    /// picks an random upgradeable and offers free upgrade trough video ad
    /// </summary>
    void UpgradeRandomly()
    {
        // Range is exclusive at the top for ints, so this picks 0, 1 or 2.
        int randomIndex = Random.Range(0, 3);
        // Overwrites the type chosen in a tab, so the free upgrade from the ad goes to this one.
        upgradeType = (UpgrageTypes)randomIndex;
        randomUpgradeText.text = "Having a hard time reaching the goal? Watch a <color=orange>video ad</color> to get a <color=orange>free " + upgradeType.ToString() + " upgrade</color>";
        randomUpgradePanel.Animate();
    }
    #endregion

    #region MessageHandlers
    void OnEnable()
    {
        Player.Instance.OnBallInAir += UpdateDistanceMeter;
        Player.Instance.OnBallToRest += ShowDistanceMarker;
        GameManager.Instance.HomeButtonPressed += ShowMainMenuPanel;
        UpgradeSystem.Instance.OnUpgrade += OnDidUpgrade;
        Stats.Instance.OnMaxDistanceCovered += ShowNewBestVFX;
        Stats.Instance.OnObjectiveCompleted += ResetTheCounter;
        InputController.Instance.OnShoot += ShowSwipeTutorial;
    }
    void OnDisable()
    {
        // A singleton may already be gone while the scene shuts down, so each one is checked
        // before unsubscribing.
        if(Player.Instance)
        {
            Player.Instance.OnBallToRest -= ShowDistanceMarker;
            Player.Instance.OnBallInAir -= UpdateDistanceMeter;
        }
        if (GameManager.Instance)
        {
            GameManager.Instance.HomeButtonPressed -= ShowMainMenuPanel;
        }
        if (UpgradeSystem.Instance)
        {
            UpgradeSystem.Instance.OnUpgrade -= OnDidUpgrade;
        }
        if(Stats.Instance)
        {
            Stats.Instance.OnMaxDistanceCovered -= ShowNewBestVFX;
            Stats.Instance.OnObjectiveCompleted -= ResetTheCounter;
        }
        if (InputController.Instance)
        {
            InputController.Instance.OnShoot -= ShowSwipeTutorial;
        }
    }
    #endregion
}
