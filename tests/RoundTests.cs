/*
 * These tests play rounds through the same command helpers: the start screen and map, Play, the
 * meter and needle, the kick and its launch speed, swipes in flight, the landing and its recycled
 * chunks, the camera, and the Retry, Home, Collect and DoubleCoins endings. Each test builds on
 * GameTest's Round, KickAt and Land, which wait by running frames until a condition holds. Launch
 * and reward numbers are recomputed in the test from the same formulas.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 13: a round, as a player plays it from host/.
/// </summary>
public class RoundTests : GameTest
{
    [Fact]
    public void StartShowsTheMainMenuWearsTheSavedItemsAndLaysTheMap()
    {
        // A fresh install shows the main menu with the 200-metre objective, a best of 0, no coins,
        // and the first shoes, uniform and ball.
        string screen = game.Screen();
        Assert.Contains("MainMenu", screen);
        Assert.Contains("Objective: Cover 200 meters", screen);
        Assert.Contains("HighScore: Best: 0m", screen);
        Assert.Contains("Coins: 0", screen);
        Assert.Contains("StrengthValue: 10% Strength", screen);
        Assert.Contains("StrengthPrice: 100", screen);
        Assert.True(Find<Transform>("Shoe0L").gameObject.activeSelf && !Find<Transform>("Shoe1L").gameObject.activeSelf);
        Assert.Equal("Uniform0", Find<SkinnedMeshRenderer>("Body").material.name);
        Assert.True(Shown("Ball0") && !Find<Transform>("Ball1").gameObject.activeSelf);

        MapManager map = Find<MapManager>("Map");
        Assert.Equal(2 * map.Countries.Count, map.Plains.Count);
        // Sorted by z, all chunks must form one chain, each one ChunkLength ahead of the last and
        // 0.125 lower, with twice as many plains as countries.
        List<Vector3> chain = map.Plains.Concat(map.Countries).Select(c => c.transform.position).OrderBy(p => p.z).ToList();
        for (int i = 1; i < chain.Count; i++)
        {
            Assert.Equal(Scene.ChunkLength, chain[i].z - chain[i - 1].z, 3);
            Assert.Equal(-0.125f, chain[i].y - chain[i - 1].y, 3);
        }
    }

    [Fact]
    public void PlayWhistlesMovesTheCameraFadesTheMeterInAndShowsTheTutorialOnce()
    {
        // The first Play logs the whistle, counts one game and shows the tutorial. It also fades
        // the first material's _Transparency to 1 and points the camera at the ball.
        string screen = Do("click Play", "wait 2.5");
        Assert.True(Logged("sound Whistle"));
        Assert.Equal(1, Find<Stats>("Stats").TimesPlayed);
        Assert.Contains("TutorialPanel", screen);
        Assert.Equal(1f, Find<GameManager>("GameManager").GetType().GetField("materialsToFade",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Find<GameManager>("GameManager")) is Material[] m ? m[0].GetFloat("_Transparency") : 0);
        Assert.Same(Ball.transform, Get(Find<Follow>("Main Camera"), "currentTarget"));

        Do("click CloseTutorial");
        Round(play: false);
        // After one round, going home and playing again must skip the tutorial and count a second
        // game.
        screen = Do("click Home", "wait 2.5", "click Play", "wait 1");
        Assert.DoesNotContain("TutorialPanel", screen);
        Assert.Equal(2, Find<Stats>("Stats").TimesPlayed);
    }

    [Fact]
    public void TheNeedleSwingsWithTheMeterWhileReady()
    {
        Transform needle = Find<Transform>("Needle");
        Do("click Play", "wait 1");
        // One second after Play the needle still rests at identity.
        Assert.Equal(Quaternion.identity.eulerAngles, needle.localEulerAngles);
        Do("wait 1.5");
        for (int i = 0; i < 3; i++)
        {
            // The needle's z angle is Lerp(−60, 60, inputMagnitude) wrapped into 0 to 360; a
            // magnitude of 0.25 gives −30, which is expected as 330.
            float expected = (Mathf.Lerp(-60, 60, (float)Get(Find<InputController>("InputController"), "inputMagnitude")) + 360) % 360;
            Assert.Equal(expected, needle.localEulerAngles.z, 2);
            Do("wait 0.2");
        }
    }

    [Fact]
    public void APerfectKickSlowsTimeAndLaunchesTheBallAtTheRangeFormulasSpeed()
    {
        Do("click Play", "wait 2.5");
        // A meter value between 0.92 and 0.98 counts as perfect: the kick animation and the
        // Perfect text start, and time runs slower until the ball is released.
        KickAt(0.92f, 0.98f);
        Do("click Kick");
        Assert.True(Find<Animator>("Character").GetBool("Kick"));
        Assert.True(Find<ParticleSystem>("PerfectText").isPlaying);
        Do("wait 0.8");
        Assert.True(Time.timeScale < 1);
        Until(() => !Ball.isKinematic);
        Assert.True(Logged("sound Perfect"));
        Assert.False(Find<Ball>("Ball0").trail.enabled);
        Assert.Equal(1f, Time.timeScale);
        // With friction at 0.5 + 0.5 × 0.005 = 0.5025, the range is 200 × 0.5025 + 50 = 150.5. The
        // launch speed is √(150.5 × 9.81) ≈ 38.4, the 45° range formula solved for speed.
        float range = 200 * (0.5f + 0.5f * 0.005f) + 50;
        Assert.Equal(range, (float)Get(Find<Player>("Player"), "maxDistance"), 2);
        Assert.Equal(Mathf.Sqrt(range * 9.81f), Ball.velocity.magnitude, 0);
    }

    [Fact]
    public void TheFlightShowsTheDistanceThenTheMarkerTheEarningAndGameOver()
    {
        Do("click Play", "wait 2.5", "click CloseTutorial");
        KickAt(0.45f, 0.55f);
        // The distance readout must show two digits mid-flight. The coins earned are the integer
        // part of half the distance, so 97 m gives 48, and the screen text omits the colour tags.
        Do("wait 2.2", "click DiscardSwipeTutorial", "wait 1");
        Assert.Matches("Distance: [1-9][0-9]m", game.Screen());
        Until(() => Shown("MarkerText"));
        int distance = (int)Find<Stats>("Stats").DistanceCovered;
        Assert.True(distance > 90);
        Assert.Equal(distance + "m", Text("MarkerText"));
        Assert.Equal("You earned <color=orange>" + (int)(distance * 0.5f) + "</color> coins.", Text("Earned"));
        Until(() => Shown("GameOver"));
        Assert.Contains("Earned: You earned " + (int)(distance * 0.5f) + " coins.", game.Screen());
    }

    [Fact]
    public void SwipesInFlightPushTheBallAndAQuickFlickPushesHarder()
    {
        Do("click Play", "wait 2.5", "click CloseTutorial");
        KickAt(0.45f, 0.55f);
        Until(() => !Ball.isKinematic);
        float before = Ball.velocity.x;
        Do("swipe right");
        float flick = Ball.velocity.x - before;
        // A swipe right adds 5 × 0.5 + 2 = 4.5 to the ball's x velocity, and a swipe left takes
        // away the same amount.
        Assert.Equal(5 * 0.5f + 2, flick, 3);
        before = Ball.velocity.x;
        Do("swipe left");
        Assert.Equal(-flick, Ball.velocity.x - before, 3);

        before = Ball.velocity.x;
        // A drag of 20 frames moving 10 pixels left each time, released at x = 340, must change
        // the x velocity by exactly −7.
        for (int i = 0; i < 20; i++)
        {
            Driver.Mouse(true, new Vector2(540 - 10 * i, 960));
            Driver.Frame();
        }
        Driver.Mouse(false, new Vector2(340, 960));
        Driver.Frame();
        Assert.Equal(-0.5f * 14, Ball.velocity.x - before, 3);
    }

    [Fact]
    public void ALongerDistanceIsANewBestOnTheLeaderboard()
    {
        Round();
        int best = (int)Find<Stats>("Stats").MaxDistanceCovered;
        Assert.True(best > 90);
        // The new best is posted to the leaderboard and shown in orange, while the 200-metre
        // objective stays unchanged.
        Assert.True(Logged("leaderboard " + GPGSIds.leaderboard_high_score + ": best " + best));
        Assert.Equal("Best: <color=orange>" + best + "m</color>", Text("HighScore"));
        Assert.Equal(200f, Find<Stats>("Stats").DistanceToCover);
    }

    [Fact]
    public void PassedChunksMoveToTheFrontAndTheLandingSoundsTheKick()
    {
        MapManager map = Find<MapManager>("Map");
        float front = map.Plains.Concat(map.Countries).Max(c => c.transform.position.z);
        Do("click Play", "wait 2.5", "click CloseTutorial");
        KickAt(0.45f, 0.55f);
        // The test waits until any chunk has its fourth child active, then lands. Passed chunks
        // must then sit beyond the old front by more than three chunk lengths, still one
        // ChunkLength apart, and the kick sound must be logged twice.
        Until(() => map.Plains.Concat(map.Countries).Any(c => c.transform.GetChild(3).gameObject.activeSelf), 3.5f);
        Land();
        List<Chunk> chunks = map.Plains.Concat(map.Countries).OrderBy(c => c.transform.position.z).ToList();
        Assert.True(chunks.Last().transform.position.z > front + 3 * Scene.ChunkLength);
        for (int i = 1; i < chunks.Count; i++) Assert.Equal(Scene.ChunkLength, chunks[i].transform.position.z - chunks[i - 1].transform.position.z, 3);
        Assert.Equal(2, Driver.Log.Count(l => l == "sound Kick"));
    }

    [Fact]
    public void TheCameraFollowsTheShotFasterAsTheBallRisesAndGoesBackHome()
    {
        Follow follow = Find<Follow>("Main Camera");
        Do("click Play", "wait 2.5", "click CloseTutorial");
        KickAt(0.45f, 0.55f);
        Until(() => Ball.transform.position.y > 10, 5);
        // Once the ball is above 10, the ratio of the camera's vertical distance to the peak
        // height must lie between 0.3 and 0.6. The speed follows Lerp(2, 8, ratio) and the offset
        // height Lerp(2, 12, ratio), so a ratio of 0.5 gives a speed of 5 and a height of 7.
        float ratio = (float)Get(follow, "verticalDistance") / Find<Stats>("Stats").MaxHeight;
        Assert.InRange(ratio, 0.3f, 0.6f);
        Assert.InRange((float)Get(follow, "curentSpeed"), Mathf.Lerp(2, 8, ratio) - 0.3f, Mathf.Lerp(2, 8, ratio) + 0.3f);
        Assert.InRange(((Vector3)Get(follow, "currentOffset")).y, Mathf.Lerp(2, 12, ratio) - 0.5f, Mathf.Lerp(2, 12, ratio) + 0.5f);
        Land();
        // After landing the camera stays within 25 units of the ball, and Home switches its target
        // to MenuTarget.
        Assert.True(Vector3.Distance(follow.transform.position, Ball.transform.position) < 25);
        Do("click Home", "wait 2.5");
        Assert.Same(Find<Transform>("MenuTarget"), Get(follow, "currentTarget"));
    }

    [Fact]
    public void RetryFlashesThenResetsTheBallMapMeterAndInput()
    {
        Round();
        Do("click Retry", "wait 0.3");
        // 0.3 seconds into Retry the fader is not clear. By 0.8 seconds the ball is kinematic at
        // its local origin, the nine chunks span z = 0 to 8 × ChunkLength, and input is taken
        // again.
        Assert.NotEqual(Color.clear, (Color)Get(Fader.Instance, "color"));
        Do("wait 0.5");
        Assert.True(Ball.isKinematic);
        Assert.Equal(Vector3.zero, Ball.transform.localPosition);
        MapManager map = Find<MapManager>("Map");
        Assert.Equal(Scene.ChunkLength * 9 - Scene.ChunkLength, map.Plains.Concat(map.Countries).Max(c => c.transform.position.z), 3);
        Assert.True((bool)Get(Find<InputController>("InputController"), "shallTakeInput"));
        Round(play: false);
    }

    [Fact]
    public void HomeShowsTheMainMenuReshufflesTheMapAndResetsTheBall()
    {
        // Home must also bring the ball back and restart the map at z = 0.
        Round();
        string screen = Do("click Home", "wait 2.5");
        Assert.Contains("MainMenu", screen);
        Assert.DoesNotContain("GameOver", screen);
        Assert.Equal(Vector3.zero, Ball.transform.localPosition);
        MapManager map = Find<MapManager>("Map");
        Assert.Equal(0, map.Plains.Concat(map.Countries).Min(c => c.transform.position.z), 3);
    }

    [Fact]
    public void CollectAddsTheCoinsRefreshesTheObjectiveAndBeatsTheBadges()
    {
        PlayerPrefs.SetInt("Coins", 60);
        Round();
        // The earnings are half the distance rounded down, added to the preset 60 coins. Collect
        // then shows both badges, and PauseBadge's scale animates.
        int earned = (int)(Find<Stats>("Stats").DistanceCovered * 0.5f);
        string screen = Do("click Collect");
        Assert.Equal(60 + earned, Coins);
        Assert.Contains("Coins: " + (60 + earned), screen);
        Assert.True(Logged("sound Collect"));
        Assert.True(Find<NotificationBadge>("PauseBadge").gameObject.activeSelf);
        Assert.True(Find<NotificationBadge>("UpgradeBadge").gameObject.activeSelf);
        Vector3 scale = Find<Transform>("PauseBadge").localScale;
        Do("wait 0.3");
        Assert.NotEqual(scale, Find<Transform>("PauseBadge").localScale);
    }

    [Fact]
    public void DoubleCoinsWithAWatchedAdGivesTwiceAndWithNoAdNothing()
    {
        // Starting from 0 coins, a watched ad pays double the earnings. With no ad ready the
        // button is not interactable and the coins stay at that amount.
        Round();
        int earned = (int)(Find<Stats>("Stats").DistanceCovered * 0.5f);
        Do("click DoubleCoins");
        Assert.Equal(2 * earned, Coins);
        Assert.True(Logged("ad rewardedVideo: Finished"));

        Do("click Retry", "wait 1");
        Driver.AdsReady = false;
        Round(play: false);
        Assert.Equal("DoubleCoins is not interactable\n", Do("click DoubleCoins"));
        Assert.Equal(2 * earned, Coins);
    }
}
