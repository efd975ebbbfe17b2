/*
 * These tests cover the menus and the economy by sending text commands through Do, which returns
 * the screen after the last command, and then checking PlayerPrefs, the driver's log and private
 * fields read or written by reflection. xUnit builds a new test class instance, and so a new Game,
 * for each test. Private counters are preset with Set so that a rare event is one or two rounds
 * away. Where a choice has to survive a restart, the test builds a new Game with keepPrefs: true
 * and checks that the choice is restored.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 14 to 22: the menus and the economy, from host/'s main menu and game-over screen.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Looked up by name on each use, so it also finds the player in a Game that has been rebuilt.
    /// </summary>
    Player Player => Find<Player>("Player");

    [Fact]
    public void AnUpgradeTakesTheCoinsRaisesValueAndPriceAndTheDistanceLimits()
    {
        // 150 coins pay the 100 price once and leave 50, which is less than the raised price of
        // 125, so the second Upgrade click below must fail.
        PlayerPrefs.SetInt("Coins", 150);
        string screen = Do("click TabStrength");
        Assert.Contains("Price: 100", screen);
        Assert.Contains("Description: Increase this ability by 10%", screen);

        screen = Do("click Upgrade");
        Assert.Equal(50, Coins);
        Assert.Contains("StrengthValue: 20% Strength", screen);
        Assert.Contains("StrengthPrice: 125", screen);
        Assert.Equal(new Vector2(206, 220), (Vector2)Get(Player, "distanceLimits"));

        // With 50 coins against a price of 125 the purchase is refused, so the coins stay at 50
        // and Strength keeps the value the first upgrade gave it.
        Do("click Upgrade");
        Assert.Equal(50, Coins);
        Assert.Equal(10f, Find<UpgradeSystem>("UpgradeSystem").Strength);

        PlayerPrefs.SetInt("Coins", 100);
        // The first Play shows the tutorial, which is closed so that the in-game friction button
        // can be clicked; 100 coins pay for it exactly and leave 0.
        screen = Do("click Play", "wait 2.5", "click CloseTutorial", "click UpgradeFriction");
        Assert.Equal(0, Coins);
        Assert.Contains("FrictionGameValue: 20.5% Friction", screen);
        // Expected friction: 0.5 + 0.5 × 0.105 = 0.5525, compared to four decimal places.
        Assert.Equal(0.5f + 0.5f * 0.105f, (float)Get(Player, "currentFriction"), 4);
    }

    [Fact]
    public void TheTenthGameOverWithoutAnObjectiveOffersAFreeUpgradeForAnAd()
    {
        // Starting upgradeCounter at 8 puts the tenth game over two rounds away, so the first
        // round must not show the offer and the second must.
        Set(Find<UIManager>("Canvas"), "upgradeCounter", 8);
        Round();
        Assert.False(Shown("OfferText"));
        Do("click Retry", "wait 1");
        // After Retry the ball is kicked again without Play, so Round skips its Play step.
        Round(play: false);
        Do("wait 0.6");
        string offer = Text("OfferText");
        Assert.True(Shown("OfferText"));
        // Single throws unless the offer names exactly one of the three types, and that named type
        // is the one whose value is checked afterwards.
        UpgrageTypes type = new[] { UpgrageTypes.Bounciness, UpgrageTypes.Strength, UpgrageTypes.Friction }.Single(t => offer.Contains("free " + t + " upgrade"));
        float before = Find<UpgradeSystem>("UpgradeSystem").GetUpgradeable(type).Value;
        // With the ad not watched, clicking VideoUpgrade must grant nothing, which is confirmed
        // after going home and opening the upgrade screen.
        Driver.AdsWatched = false;
        Do("click VideoUpgrade", "wait 0.6", "click Home", "wait 2.5", "click Upgrade");
        Assert.Equal(before, Find<UpgradeSystem>("UpgradeSystem").GetUpgradeable(type).Value);

        Driver.AdsWatched = true;
        // The offer panel is reopened through Animate directly, so the watched-ad path can be
        // tried without another ten rounds.
        Find<EasyAnimate>("FreeUpgradeOffer").Animate();
        Do("wait 0.6", "click VideoUpgrade", "wait 0.6");
        // The free upgrade adds 10 to the chosen value, costs no coins and closes the offer.
        Assert.Equal(before + 10, Find<UpgradeSystem>("UpgradeSystem").GetUpgradeable(type).Value);
        Assert.Equal(0, Coins);
        Assert.False(Shown("OfferText"));
    }

    [Fact]
    public void TheRewardVideoGivesFiftyCoinsAndAnimatesTheRewardPanel()
    {
        // From a fresh install the finished video takes coins from 0 to 50. CoinIcon pops above
        // 1.4 scale and settles back to 1 within 0.6 seconds.
        string screen = Do("click RewardVideo");
        Assert.True(Logged("ad rewardedVideo: Finished"));
        Assert.Contains("Coins: 50", screen);
        Assert.True(Find<Transform>("CoinIcon").localScale.x > 1.4f);
        Do("wait 0.6");
        Assert.Equal(1f, Find<Transform>("CoinIcon").localScale.x, 3);
    }

    [Fact]
    public void TheShopOpensScrollsWithinItsEndsSelectsTheItemUnderTheTriggerAndGoesBack()
    {
        // A one-second wait lets the shop replace the main menu. The first boots are the pair worn
        // from the start, and only this shop's bundle button appears, not the uniform one.
        string screen = Do("click ShoeShop", "wait 1");
        Assert.Contains("ShopPanel", screen);
        Assert.DoesNotContain("MainMenu", screen);
        Assert.Contains("ItemName: Classic Boots", screen);
        Assert.Contains("buttons: Unlock (x), Select, Back, UnlockShoes", screen);
        Assert.False(Shown("UnlockUniforms"));

        // Swiping right at the first item leaves it selected, although the swipe sound still
        // plays.
        screen = Do("swipe right", "wait 1");
        Assert.Contains("ItemName: Classic Boots", screen);
        Assert.True(Logged("sound Swipe"));
        // The next boots are locked at price 150, so Select carries the (x) mark and the lock
        // model is shown at a scale above 0.4.
        screen = Do("swipe left", "wait 1");
        Assert.Contains("ItemName: Speed Boots", screen);
        Assert.Contains("ItemPrice: 150", screen);
        Assert.Contains("Select (x)", screen);
        Assert.True(Find<Transform>("Lock").localScale.x > 0.4f);
        Quaternion spin = Find<Transform>("Speed Boots").rotation;
        // The strip must end at x = -4 with Gold Boots under the trigger, and the Gold Boots angle
        // must differ from the earlier Speed Boots one, so the displayed item is turning.
        Do("swipe left", "wait 1", "swipe left", "wait 1");
        Assert.Equal("Gold Boots", Text("ItemName"));
        Assert.Equal(-4f, Find<Transform>("Items").localPosition.x, 3);
        Assert.NotEqual(spin.eulerAngles.y, Find<Transform>("Gold Boots").rotation.eulerAngles.y);

        screen = Do("click Back", "wait 1");
        Assert.Contains("MainMenu", screen);
        Assert.DoesNotContain("ShopPanel", screen);
    }

    [Fact]
    public void UnlockingWithEnoughCoinsBuysAndWearsTheItemAndWithTooFewDoesNothing()
    {
        // 200 − 150 leaves 50 coins. The purchase is stored as Shoe1 = 1, and the model swaps its
        // left shoe from Shoe0L to Shoe1L.
        PlayerPrefs.SetInt("Coins", 200);
        Do("click ShoeShop", "wait 1", "swipe left", "wait 1");
        Do("click Unlock");
        Assert.Equal(50, Coins);
        Assert.False(Find<Item>("Speed Boots").Locked);
        Assert.Equal(1, PlayerPrefs.GetInt("Shoe1"));
        Assert.True(Find<Transform>("Shoe1L").gameObject.activeSelf);
        Assert.False(Find<Transform>("Shoe0L").gameObject.activeSelf);

        Do("swipe left", "wait 1");
        // With 50 coins the next item's Unlock button is not interactable, so the click only
        // returns that message.
        Assert.Equal("Unlock is not interactable\n", Do("click Unlock"));
        // Calling TryUnlock directly, bypassing the button, checks that the shop itself refuses
        // the purchase.
        Find<Shop>("Shop").TryUnlock();
        Assert.Equal(50, Coins);
        Assert.True(Find<Item>("Gold Boots").Locked);
    }

    [Fact]
    public void SelectingAnItemDressesTheModelRetargetsPlayerAndCameraAndIsRestored()
    {
        // Owning these items through PlayerPrefs lets Select work without buying them. In the
        // uniform shop, two swipes reach the item stored as Uniform2.
        PlayerPrefs.SetInt("Football1", 1);
        PlayerPrefs.SetInt("Uniform2", 1);
        Do("click FootballShop", "wait 1", "swipe left", "wait 1", "click Select", "click Back", "wait 1");
        Do("click UniformShop", "wait 1", "swipe left", "wait 1", "swipe left", "wait 1", "click Select");
        Assert.True(Shown("Ball1"));
        Assert.False(Find<Transform>("Ball0").gameObject.activeSelf);
        // Both the player's private currentBall and the camera's primaryTarget have to follow the
        // newly selected ball.
        Assert.Same(Find<Transform>("Ball1"), Get(Player, "currentBall"));
        Assert.Same(Find<Transform>("Ball1"), Find<Follow>("Main Camera").primaryTarget);
        Assert.Equal("Uniform2", Find<SkinnedMeshRenderer>("Body").material.name);

        // The rebuilt Game reads the same prefs, so the chosen ball and uniform must come back,
        // and a round must still fly past 90 metres with Ball1.
        game = new Game(keepPrefs: true);
        Assert.True(Shown("Ball1"));
        Assert.Equal("Uniform2", Find<SkinnedMeshRenderer>("Body").material.name);
        Round();
        Assert.True(Find<Stats>("Stats").DistanceCovered > 90);
    }

    [Fact]
    public void PurchasesAreDeclinedUnpaidAndTakeEffectOnlyWhenCompleted()
    {
        // Clicking the purchase buttons without a completed payment only logs "declined: unpaid".
        // No flag or coin changes, and none of the buttons is marked.
        string screen = Do("click RemoveAds", "click UnlockAll", "click CoinBundle");
        Assert.True(Logged("purchase remove_ads declined: unpaid"));
        Assert.True(Logged("purchase coins_1000 declined: unpaid"));
        Assert.Contains("RemoveAds, UnlockAll, CoinBundle", screen);
        Assert.False(Find<AdManager>("AdManager").RemoveAds);
        Assert.Equal(0, Coins);

        // Invoking onPurchaseComplete with a null product stands for a completed payment. The
        // bundle adds 1000 coins, and the RemoveAds button becomes marked.
        Find<IAPButton>("CoinBundle").onPurchaseComplete.Invoke(null);
        Assert.Equal(1000, Coins);
        Find<IAPButton>("RemoveAds").onPurchaseComplete.Invoke(null);
        Assert.True(Find<AdManager>("AdManager").RemoveAds);
        Assert.Contains("RemoveAds (x), UnlockAll, CoinBundle", game.Screen());

        // The uniform bundle unlocks only uniforms, so Gold Boots stay locked until UnlockAll,
        // which also sets Shop.UnlockAll and disables its own button.
        Do("click UniformShop", "wait 1");
        Find<IAPButton>("UnlockUniforms").onPurchaseComplete.Invoke(null);
        Assert.False(Find<Item>("Legend Kit").Locked);
        Assert.True(Find<Item>("Gold Boots").Locked);
        Assert.Contains("UnlockUniforms (x)", game.Screen());

        Find<IAPButton>("UnlockAll").onPurchaseComplete.Invoke(null);
        Assert.False(Find<Item>("Gold Boots").Locked);
        Assert.True(Find<Shop>("Shop").UnlockAll);
        Assert.False(Find<Button>("UnlockAll").interactable);
    }

    [Fact]
    public void MuteButtonsSilenceSwapIconsAndAreRemembered()
    {
        // Both icons switch to their Off sprites and the music source is muted. After Play, no
        // "sound" line may be logged, even though Play otherwise logs the whistle.
        Do("click Sfx", "click Music");
        Assert.Equal("SfxOff", Find<Image>("Sfx").sprite.name);
        Assert.Equal("MusicOff", Find<Image>("Music").sprite.name);
        Assert.True(Find<AudioSource>("Music").mute);
        Do("click Play");
        Assert.False(Logged("sound"));

        // The restart must keep the effects muted from prefs. Clicking Sfx again swaps the SfxIcon
        // sprite back and lets the whistle sound.
        game = new Game(keepPrefs: true);
        Assert.True(Find<AudioSource>("Effects").mute);
        Do("click Sfx");
        Assert.Equal("SfxOn", Find<Image>("SfxIcon").sprite.name);
        Do("click Play");
        Assert.True(Logged("sound Whistle"));
    }

    [Fact]
    public void EveryFifthGameOverOnlineAsksToRateUntilNever()
    {
        // With rateCounter preset to 4, the next game over is the fifth. The question appears
        // after the 0.6-second panel animation, and RateHappy opens the store page and hides it.
        Set(Find<UIManager>("Canvas"), "rateCounter", 4);
        Round();
        Do("wait 0.6");
        Assert.Contains("Question: Enjoying the game?", game.Screen());
        Do("click RateHappy", "wait 0.6");
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id="));
        Assert.False(Shown("Question"));

        // The same count offline must not ask at all.
        Set(Find<UIManager>("Canvas"), "rateCounter", 4);
        Driver.Online = false;
        Do("click Retry", "wait 1");
        Round(play: false);
        Assert.False(Shown("Question"));

        Driver.Online = true;
        Set(Find<UIManager>("Canvas"), "rateCounter", 4);
        Do("click Retry", "wait 1");
        Round(play: false);
        // Never sets Rate.Never, after which a fifth game over, even online, must not ask again.
        Do("wait 0.6", "click Never", "wait 0.6");
        Assert.True(Find<Rate>("Rate").Never);
        Assert.False(Shown("Question"));
        Set(Find<UIManager>("Canvas"), "rateCounter", 4);
        Do("click Retry", "wait 1");
        Round(play: false);
        Do("wait 0.6");
        Assert.False(Shown("Question"));
    }
}
