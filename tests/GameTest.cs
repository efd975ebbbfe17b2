using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts host/'s scene as a new install and drives it with host/'s commands.
/// </summary>
public abstract class GameTest
{
    protected Game game = new Game();

    protected string Do(params string[] commands) => commands.Aggregate("", (screen, command) => game.Run(command));

    protected static T Find<T>(string name) where T : Component => Game.Find<T>(name);

    protected static bool Shown(string name) => Driver.Objects.Any(g => g.name == name && Game.Visible(g));

    protected static object Get(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) return f.GetValue(target);
        }
        throw new MissingFieldException(field);
    }

    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    protected static bool Logged(string line) => Driver.Log.Any(l => l.Contains(line));

    /// <summary>
    /// Runs frames until the condition holds, for at most the given seconds.
    /// </summary>
    protected static void Until(Func<bool> condition, float seconds = 30)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Driver.Frame();
        Assert.True(condition(), "timed out");
    }

    /// <summary>
    /// The meter's value now: its curve ping-pongs over one second of game time.
    /// </summary>
    protected static float MeterValue => 1 - System.Math.Abs(Time.time % 2 - 1);

    /// <summary>
    /// Waits for the meter to reach the range, then kicks.
    /// </summary>
    protected void KickAt(float low, float high)
    {
        Until(() => MeterValue >= low && MeterValue <= high);
        Do("click Kick");
    }

    protected Rigidbody Ball => Find<Ball>("Ball0").body;

    /// <summary>
    /// Play, a kick at the middle of the meter, the swipe tutorial dismissed if it shows, and the
    /// flight up to the game-over panel.
    /// </summary>
    protected void Round(bool play = true)
    {
        if (play) Do("click Play", "wait 2.5");
        KickAt(0.45f, 0.55f);
        Land();
    }

    /// <summary>
    /// The flight of a kicked ball up to the game-over panel, with the swipe tutorial dismissed.
    /// </summary>
    protected void Land()
    {
        Until(() => Shown("GameOver") || Shown("DiscardSwipeTutorial"));
        if (Shown("DiscardSwipeTutorial")) Do("click DiscardSwipeTutorial");
        Until(() => Shown("GameOver"));
        Assert.Empty(Driver.Errors);
    }

    protected static string Text(string name) => Find<Text>(name).text;

    protected static int Coins => PlayerPrefs.GetInt("Coins");
}
