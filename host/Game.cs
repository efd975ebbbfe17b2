using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's side of the engine: loads the scene, takes one command a line (click NAME,
/// swipe left|right, key A, wait SECONDS, restart) and shows the screen after each.
/// </summary>
public class Game
{
    /// <summary>
    /// Loads the scene; with keepPrefs the saved PlayerPrefs of an earlier start stay, as on a
    /// restart of the app, otherwise it starts as a new install.
    /// </summary>
    public Game(bool keepPrefs = false) => Open(keepPrefs);

    static void Open(bool keepPrefs)
    {
        Driver.Unload(keepPrefs);
        Driver.Load(Scene.Build);
        Driver.Frame();
    }

    /// <summary>
    /// Whether the game has called Application.Quit since it was opened.
    /// </summary>
    public static bool Quit => Driver.Log.Contains("Quit");

    public static T Find<T>(string name) where T : Component =>
        Driver.Objects.Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// Shown: active, not scaled to nothing, and no EasyAnimate panel on the way up slid off by
    /// its own size.
    /// </summary>
    public static bool Visible(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.localScale.x == 0) return false;
            if (t.GetComponent<EasyAnimate>() != null && t is RectTransform r
                && (Mathf.Abs(r.anchoredPosition.x) >= r.sizeDelta.x || Mathf.Abs(r.anchoredPosition.y) >= r.sizeDelta.y)) return false;
        }
        return true;
    }

    static IEnumerable<T> Shown<T>(Transform under = null) where T : Component =>
        Driver.Objects.Select(g => g.GetComponent<T>()).Where(c => c != null && Visible(c.gameObject)
            && (under == null || c.GetComponentInParent<Transform>() != null && IsUnder(c.transform, under)));

    static bool IsUnder(Transform t, Transform root)
    {
        for (; t != null; t = t.parent) if (t == root) return true;
        return false;
    }

    static bool Interactable(Button button)
    {
        if (!button.interactable) return false;
        for (Transform t = button.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.interactable) return false;
        return true;
    }

    static Button Button(string name) => Shown<Button>().FirstOrDefault(b => b.name == name);

    /// <summary>
    /// Carries out one command and returns the screen, or what was wrong with the command.
    /// </summary>
    public string Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words.Length > 0 ? words[0] : "")
        {
            case "click":
                Button button = Button(argument);
                if (button == null) return "no button " + argument + " on the screen\n";
                if (!Interactable(button)) return argument + " is not interactable\n";
                button.onClick.Invoke();
                Driver.Frame();
                break;
            case "swipe" when argument == "left" || argument == "right":
                Swipe(argument == "left" ? -1 : 1);
                break;
            case "key" when Enum.TryParse(argument, out KeyCode key):
                Driver.KeyUp(key);
                Driver.Frame();
                break;
            case "wait" when float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds):
                Driver.Run(seconds);
                break;
            case "restart":
                Open(true);
                break;
            default:
                return "commands: click NAME, swipe left|right, key A, wait SECONDS, restart\n";
        }
        return Screen();
    }

    /// <summary>
    /// A quick flick of 300 pixels across the middle of the screen, held for five frames.
    /// </summary>
    static void Swipe(int direction)
    {
        Vector2 start = new Vector2(540, 960);
        for (int i = 0; i <= 5; i++)
        {
            Driver.Mouse(true, start + new Vector2(direction * 60 * i, 0));
            Driver.Frame();
        }
        Driver.Mouse(false, start + new Vector2(direction * 300, 0));
        Driver.Frame();
    }

    static string Plain(string text) => Regex.Replace(text, "<[^>]+>", "");

    /// <summary>
    /// The active panels, every shown text with its object's name, the shown buttons, marked (x)
    /// when not interactable and with their icon, the beating badges, the time scale when the
    /// game is slowed or paused, and the world.
    /// </summary>
    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        Transform canvas = Find<UIManager>("Canvas").transform;
        screen.AppendLine("panels: " + string.Join(", ", Enumerable.Range(0, canvas.childCount).Select(canvas.GetChild)
            .Where(t => Shown<Text>(t).Any(x => x.text != "") || Shown<Button>(t).Any()).Select(t => t.name)));
        foreach (Text text in Shown<Text>().Where(t => t.text != ""))
            screen.AppendLine("  " + text.name + ": " + Plain(text.text));
        screen.AppendLine("buttons: " + string.Join(", ", Shown<Button>().Select(b => b.name + (Interactable(b) ? "" : " (x)")
            + (b.GetComponent<Image>()?.sprite is Sprite icon ? " [" + icon.name + "]" : ""))));
        if (Shown<NotificationBadge>().Any()) screen.AppendLine("badges: " + string.Join(", ", Shown<NotificationBadge>().Select(b => b.name)));
        if (Time.timeScale != 1) screen.AppendLine("time scale: " + Time.timeScale.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
        screen.AppendLine("world: " + World());
        return screen.ToString();
    }

    static string Position(Transform t) => FormattableString.Invariant($"({t.position.x:0.0}, {t.position.y:0.0}, {t.position.z:0.0})");

    /// <summary>
    /// The needle's angle while the meter is shown, where the shown ball and the main camera
    /// stand, and the shown shoes, the Body's material and the shown ball by name.
    /// </summary>
    static string World()
    {
        List<string> world = new List<string>();
        Transform needle = Find<Transform>("Needle");
        if (Visible(needle.gameObject))
        {
            float angle = needle.localEulerAngles.z;
            world.Add("needle " + (int)Math.Round(angle > 180 ? angle - 360 : angle) + "\u00b0");
        }
        Ball ball = Shown<Ball>().First();
        world.Add("ball " + Position(ball.transform));
        world.Add("camera " + Position(Camera.main.transform));
        world.Add("wearing " + string.Join("/", Shown<ShoePair>().Select(s => s.name)) + ", "
            + Find<SkinnedMeshRenderer>("Body").material?.name + ", " + ball.name);
        return string.Join(", ", world);
    }
}
