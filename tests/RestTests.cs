/*
 * These tests cover sharing a new best, pause and the time scale, the tutorial panels, the
 * EasyAnimate panel toggle, decorative motion and the debug Test component. They steer the run
 * through the driver's Online switch and wait loops, and check results through the log, shown
 * objects and Time.timeScale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 23 to 26: share, pause, tutorials, the UI motion and the debug helper.
/// </summary>
public class RestTests : GameTest
{
    [Fact]
    public void ANewBestOnlineCapturesAScreenshotThatShareSendsThroughAndroid()
    {
        // On a fresh install the first round is a new best, and while still online it opens the
        // share panel. The status shows "Loading Screenshot" followed by dots until the texture
        // arrives within two seconds, and then it is cleared.
        Round();
        Assert.True(Shown("SharePanel"));
        Assert.True(Logged("Screenshot Football Boy.png"));
        Assert.Matches("^Loading Screenshot\\.+$", Text("ShareStatus"));
        Until(() => Find<RawImage>("Screenshot").texture != null, 2);
        Assert.Equal("", Text("ShareStatus"));

        // Share sends an Android intent through logged Java calls, using the screenshot file under
        // persistentDataPath, and then drops the displayed texture.
        Do("click Share");
        Assert.True(Logged("java android.content.Intent.setAction(android.content.Intent.ACTION_SEND)"));
        Assert.True(Logged("java android.net.Uri.parse(file://" + Application.persistentDataPath + "/Football Boy.png)"));
        Assert.True(Logged("java com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)"));
        Assert.Null(Find<RawImage>("Screenshot").texture);
        Do("click CloseShare");
        Assert.False(Shown("SharePanel"));

        Driver.Online = false;
        // Resetting BestDistance to 0 makes this round a new best again, so being offline is the
        // only reason the panel stays hidden.
        PlayerPrefs.SetFloat("BestDistance", 0);
        Do("click Retry", "wait 1");
        Round(play: false);
        Assert.False(Shown("SharePanel"));
    }

    [Fact]
    public void PauseTutorialsBadgeMoreGamesAndExit()
    {
        Do("click Tutorial");
        Assert.True(Shown("TutorialPanel"));
        Do("click CloseTutorial", "click MoreGames", "click Exit");
        Assert.False(Shown("TutorialPanel"));
        Assert.True(Logged("OpenURL https://play.example/store/apps/dev?id="));
        Assert.True(Logged("Quit"));

        PlayerPrefs.SetInt("Coins", 60);
        // Pause sets the time scale to 0 and Resume sets it back to 1. The swipe tutorial that
        // appears after the kick also freezes time until it is dismissed.
        Do("click Play", "wait 2.5", "click CloseTutorial", "click Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("Resume"));
        Do("click Resume");
        Assert.Equal(1f, Time.timeScale);
        KickAt(0.45f, 0.55f);
        Until(() => Shown("DiscardSwipeTutorial"), 3);
        Assert.Equal(0f, Time.timeScale);
        Do("click DiscardSwipeTutorial");
        Assert.Equal(1f, Time.timeScale);
        Land();
        // With coins preset to 60, collecting the earnings lights PauseBadge, and clicking the
        // badge hides it.
        Do("click Collect");
        Assert.True(Shown("PauseBadge"));
        Do("click PauseBadge");
        Assert.False(Shown("PauseBadge"));
    }

    [Fact]
    public void APanelsAnimateShowsItThenHidesIt()
    {
        EasyAnimate popup = Find<EasyAnimate>("EnjoyingPopup");
        Assert.False(Shown("Question"));
        // The first Animate shows the popup at its origin with the blur material's _Size at 4, and
        // the second hides it. The reflection read falls back to 0 if the blur field is not a
        // Material, so the assertion fails.
        popup.Animate();
        Do("wait 0.6");
        Assert.True(Shown("Question"));
        Assert.Equal(Vector3.zero, popup.transform.localPosition);
        Assert.Equal(4f, Find<EasyAnimate>("EnjoyingPopup").GetType().GetField("blur",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(popup) is Material m ? m.GetFloat("_Size") : 0);
        popup.Animate();
        Do("wait 0.6");
        Assert.False(Shown("Question"));
    }

    [Fact]
    public void ATappedItemOpensWithBlurAndPauseAndClosesOnItsBlockingLayer()
    {
        // Opening the settings item pauses time, brings it to the origin and scales the wing to 1.
        // A click on the blocking layer closes it, restores time and sends it back to (400, 800,
        // 0), and the layer then carries the (x) mark.
        Do("click Settings", "wait 0.6");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Vector3.zero, Find<Transform>("SettingsItem").localPosition);
        Assert.Equal(1f, Find<Transform>("WingLeft").localScale.x, 2);
        Do("click BlockingLayer", "wait 0.6");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(400, 800, 0), Find<Transform>("SettingsItem").localPosition);
        Assert.Contains("BlockingLayer (x)", game.Screen());
        Do("click Settings", "wait 0.6", "click Settings", "wait 0.6");
        Assert.Equal(1f, Time.timeScale);

        GameObject item = Find<Transform>("SettingsItem").gameObject;
        // Toggling the item's GameObject off and on mid-animation must not stop a later open and
        // close from restoring the time scale and position.
        Do("click Settings");
        item.SetActive(false);
        item.SetActive(true);
        Do("click Settings", "wait 0.6", "click BlockingLayer", "wait 0.6");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(400, 800, 0), item.transform.localPosition);
    }

    [Fact]
    public void DecorationsBadgesButtonsLockAndShadowMove()
    {
        // After 0.3 seconds the cloud must have moved and the Play button's scale changed. The
        // shadow sits 0.49 below the ball.
        Transform cloud = Find<Transform>("Cloud"), play = Find<Transform>("Play"), shadow = Find<Transform>("Shadow");
        Vector3 cloudAt = cloud.position, playScale = play.localScale;
        Do("wait 0.3");
        Assert.NotEqual(cloudAt, cloud.position);
        Assert.NotEqual(playScale, play.localScale);
        Assert.Equal(Ball.transform.position + new Vector3(0, -0.49f, 0), shadow.position);

        Do("click ShoeShop", "wait 1");
        Transform lockModel = Find<Transform>("Lock");
        Vector3 lockAt = lockModel.localPosition;
        Do("wait 0.3");
        Assert.NotEqual(lockAt, lockModel.localPosition);
    }

    [Fact]
    public void KeyARerollsTheDebugList()
    {
        // The debug list holds 8 indexes, each 0 or 1, and key A must replace it with a new list
        // of the same shape.
        Test test = Find<Test>("Test");
        List<int> first = test.randomIndexes;
        Assert.Equal(8, first.Count);
        Do("key A");
        Assert.NotSame(first, test.randomIndexes);
        Assert.Equal(8, test.randomIndexes.Count);
        Assert.All(test.randomIndexes, i => Assert.InRange(i, 0, 1));
    }
}
