/*
 * Checks gameplay rules by driving scene objects, found by name, directly or through scripted
 * clicks and waits, then asserting on their state. Fields are read and written by name through Get
 * and Set, so renaming one breaks these tests without a compile error. Ball, PlayerPrefs and the
 * map chunks persist across steps, so each test sets up the values it depends on before acting.
 */
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, through the scene's own objects.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void SwipeDirectionsHaveADeadZoneAndVerticalWins()
    {
        // With a threshold of 50, a move of exactly 50 gives None, so the distance must exceed it.
        // A vertical part of 200 yields Up or Down even against a horizontal 300, while 100 does
        // not.
        Vector2 start = new Vector2(500, 500);
        Assert.Equal(Swipe.None, SwipeHelper.GetSwipeDirection(start, start + new Vector2(50, 0), 50));
        Assert.Equal(Swipe.Right, SwipeHelper.GetSwipeDirection(start, start + new Vector2(51, 0), 50));
        Assert.Equal(Swipe.Left, SwipeHelper.GetSwipeDirection(start, start + new Vector2(-300, 100), 50));
        Assert.Equal(Swipe.Up, SwipeHelper.GetSwipeDirection(start, start + new Vector2(-300, 200), 50));
        Assert.Equal(Swipe.Down, SwipeHelper.GetSwipeDirection(start, start + new Vector2(300, -200), 50));
    }

    [Fact]
    public void APerfectHitIsInsideThePerfectRangeEndsIncluded()
    {
        InputController input = Find<InputController>("InputController");
        bool perfect = false;
        // The handler keeps only the last isPerfect, so each assert reads the shot just taken.
        input.OnShoot += (magnitude, isPerfect) => perfect = isPerfect;
        foreach ((float value, bool expected) in new[] { (0.9f, true), (1f, true), (0.89f, false), (0.5f, false) })
        {
            // The flag is set again before every kick because the final check shows a kick does
            // not count without it.
            Set(input, "shallTakeInput", true);
            Set(input, "inputMagnitude", value);
            input.Kick();
            Assert.Equal(expected, perfect);
        }
        // The flag is not set again here, so even 0.95, inside the perfect range, must leave
        // perfect false.
        Set(input, "inputMagnitude", 0.95f);
        perfect = false;
        input.Kick();
        Assert.False(perfect);
    }

    [Fact]
    public void TheKickAimsForTheUpgradedRangeWithAQuarterOfItAsPeakAndSpreadsWithTheMeter()
    {
        UpgradeSystem upgrades = Find<UpgradeSystem>("UpgradeSystem");
        upgrades.TryUpgradeAbility(UpgrageTypes.Strength, true);
        upgrades.TryUpgradeAbility(UpgrageTypes.Friction, true);
        Player player = Find<Player>("Player");
        foreach ((float magnitude, float sideways) in new[] { (0f, -1f), (0.75f, 0.5f) })
        {
            // The controller is readied again before each kick, then the magnitude is set and the
            // kick taken.
            Find<InputController>("InputController").GetRready(1);
            Set(Find<InputController>("InputController"), "inputMagnitude", magnitude);
            Find<InputController>("InputController").Kick();
            player.AddForce();
            // For magnitude 0: 206 × 0.5525 = 113.815; for 0.75: Lerp gives 216.5, times 0.5525 =
            // 119.61625.
            float range = Mathf.Lerp(206, 220, magnitude) * (0.5f + 0.5f * 0.105f);
            Assert.Equal(range, (float)Get(player, "maxDistance"), 2);
            Assert.Equal(range / 4, Find<Stats>("Stats").MaxHeight, 2);
            // The expected sideways values fit 2 × magnitude − 1: 0 gives −1 and 0.75 gives 0.5,
            // scaled by a tenth of the forward speed.
            Assert.Equal(sideways * 0.1f * Ball.velocity.y, Ball.velocity.x, 3);
            // Reset restores the player between iterations so the second kick starts like the
            // first.
            player.Reset();
        }
    }

    [Fact]
    public void TheObjectiveRisesBy400Below1000AndBy1000AfterOnlyWhenPassed()
    {
        Stats stats = Find<Stats>("Stats");
        // 200 is not past 200, so the objective holds; 201 adds 400 to give 600, 700 gives 1000,
        // and past 1000 the step becomes 1000: 1001 gives 2000 and 2500 gives 3000.
        foreach ((float covered, float objective) in new[] { (200f, 200f), (201f, 600f), (700f, 1000f), (1001f, 2000f), (2500f, 3000f) })
        {
            stats.DistanceCovered = covered;
            Assert.Equal(objective, stats.DistanceToCover);
        }
        Assert.True((bool)Get(Find<UIManager>("Canvas"), "objectiveCompletedRound"));
        // The maximum keeps the highest distance set, 2500.
        Assert.Equal(2500f, stats.MaxDistanceCovered);
    }

    [Fact]
    public void TheBallRestsOnceItsSpeedDropsBelowOneAndAHalf()
    {
        PlayerPrefs.SetInt("PlayCount", 5);
        Do("click Play", "wait 2.5");
        KickAt(0.45f, 0.55f);
        Until(() => !Ball.isKinematic, 2);
        Do("wait 0.5");
        Ball.isKinematic = true;
        // Exactly 1.5 must not count as resting; the limit is strict.
        Ball.velocity = new Vector3(1.5f, 0, 0);
        Do("wait 0.5");
        Assert.False(Shown("MarkerText"));
        Ball.velocity = new Vector3(1.49f, 0, 0);
        Do("wait 0.1");
        Assert.True(Shown("MarkerText"));
        // Resting shows the marker and zeroes the velocity.
        Assert.Equal(Vector3.zero, Ball.velocity);
    }

    [Fact]
    public void AResetChunkGoesAheadOfTheFrontAndTheBoundsTriggerRaisesItsBackBoundary()
    {
        MapManager map = Find<MapManager>("Map");
        // Sorted by z, so index 0 is the rearmost chunk and the last one is the front.
        Chunk[] chunks = map.Plains.Concat(map.Countries).OrderBy(c => c.transform.position.z).ToArray();
        Vector3 front = chunks.Last().transform.position;
        // Child 2's collider turns on the back boundary, child 3.
        Find<Trigger>("Ball0").OnTriggerEnter(chunks[0].transform.GetChild(2).GetComponent<Collider>());
        Assert.True(chunks[0].transform.GetChild(3).gameObject.activeSelf);
        Find<Trigger>("Ball0").OnTriggerEnter(chunks[0].transform.GetChild(1).GetComponent<Collider>());
        // Child 1's collider moves the chunk one length past the front, 0.125 lower, and turns the
        // boundary off.
        Assert.Equal(front + new Vector3(0, -0.125f, Scene.ChunkLength), chunks[0].transform.position);
        Assert.False(chunks[0].transform.GetChild(3).gameObject.activeSelf);
        chunks[1].Reset();
        // The next reset goes one length and 0.125 lower beyond the chunk just moved, so each
        // reset steps down again.
        Assert.Equal(front + new Vector3(0, -0.25f, 2 * Scene.ChunkLength), chunks[1].transform.position);
    }

    [Fact]
    public void AFastBallStillHitsAThinTriggerAndStopsShortOfAWallThroughDontGoThroughThings()
    {
        Do("wait 0.1");
        MapManager map = Find<MapManager>("Map");
        foreach (bool helped in new[] { false, true })
        {
            Chunk chunk = map.Plains.Concat(map.Countries).OrderBy(c => c.transform.position.z).First();
            float triggerZ = chunk.transform.GetChild(1).position.z;
            // The ball starts 3 units short of the trigger at 300 units per second along z, so it
            // crosses within two frames.
            Ball.transform.position = new Vector3(0, 5, triggerZ - 3);
            Find<DontGoThroughThings>("Ball0").Toggle(helped);
            Ball.isKinematic = false;
            Ball.velocity = new Vector3(0, 0, 300);
            Driver.Frame();
            Driver.Frame();
            Ball.isKinematic = true;
            // The rearmost chunk moves ahead only when the component is on; without it the fast
            // ball misses the thin trigger.
            Assert.Equal(helped, chunk.transform.position.z > triggerZ);
        }

        // The helped run moved the old rearmost chunk, so the rearmost one is picked again.
        Chunk first = map.Plains.Concat(map.Countries).OrderBy(c => c.transform.position.z).First();
        first.ToggleBackBoundry(true);
        float wallZ = first.transform.GetChild(3).position.z;
        Ball.transform.position = new Vector3(0, 1, wallZ + 3);
        Find<DontGoThroughThings>("Ball0").Toggle(true);
        Ball.transform.position = new Vector3(0, 1, wallZ - 3);
        Driver.Frame();
        Driver.Frame();
        // The component is switched on with the ball at wallZ + 3, then the ball jumps to the far
        // side of the wall; it is expected back 0.5 from the wall on its starting side.
        Assert.Equal(wallZ + 0.05f + 0.45f, Ball.transform.position.z, 3);
    }

    [Fact]
    public void PricesRiseByTheIncrementWithTheFractionCutAndOnlyAffordableUpgradesGo()
    {
        UpgradeSystem upgrades = Find<UpgradeSystem>("UpgradeSystem");
        Assert.Equal(0.5f, upgrades.Friction);
        Assert.False(upgrades.UpgradePossible(99));
        Assert.True(upgrades.UpgradePossible(100));
        // Each upgrade multiplies the price by 1.25 and drops the fraction: 100→125,
        // 125→156.25→156, 156→195.
        foreach (int price in new[] { 125, 156, 195 })
        {
            upgrades.TryUpgradeAbility(UpgrageTypes.Bounciness, true);
            Assert.Equal(price, upgrades.GetPrice(UpgrageTypes.Bounciness));
        }
        Assert.Equal(30f, upgrades.Bounciness);
        // Prices are kept per type, so three Bounciness upgrades leave Strength at 100.
        Assert.Equal(100, upgrades.GetPrice(UpgrageTypes.Strength));
        // A Bounciness of 30 reaches the material as 0.03.
        Assert.Equal(0.03f, ((PhysicMaterial)Get(Find<Player>("Player"), "bounceMaterial")).bounciness, 4);
    }

    [Fact]
    public void ItemsAreLockedByTypeAndIdExceptTheDefaultsOnceAwakeAndUnlockOnlyWhenAffordable()
    {
        Item speed = Find<Item>("Speed Boots");
        Assert.True(Find<Item>("Classic Boots").Locked);
        Do("click ShoeShop", "wait 1");
        // Opening the shop unlocks the default boots and stores that under Shoe0.
        Assert.False(Find<Item>("Classic Boots").Locked);
        Assert.Equal(1, PlayerPrefs.GetInt("Shoe0"));
        Assert.True(speed.Locked);
        PlayerPrefs.SetInt("Coins", 149);
        // Speed Boots need 150 coins: 149 fails and 150 passes.
        Assert.False(speed.UnlockPossible);
        PlayerPrefs.SetInt("Coins", 150);
        Assert.True(speed.UnlockPossible);
        speed.Locked = false;
        Assert.Equal(0, speed.coinsRequired);
        // Unlocking zeroes the cost, and an unlocked item no longer reports that an unlock is
        // possible, even with coins.
        Assert.False(speed.UnlockPossible);
    }

    [Fact]
    public void OnlyPositiveStatusesAreSuccesses()
    {
        Assert.True(CommonTypesUtil.StatusIsSuccess(ResponseStatus.Success));
        Assert.False(CommonTypesUtil.StatusIsSuccess(ResponseStatus.InternalError));
        // Zero, cast to the status type, counts as failure.
        Assert.False(CommonTypesUtil.StatusIsSuccess(0));
    }
}
