// Unity's part for the game: names the scenes, loads scene 0, runs frames and passes the player's
// commands on as touches, drags, keys and tilt. No game logic lives here.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scenes.Register runs before SceneManager.LoadScene(0) because the load can only find scenes that
/// are already added, and Garage is added before the twelve Play scenes. Step then runs the first
/// frame, so the loaded scene has started before the first command is read.
/// </summary>
public class GameHost
{
    public GameHost()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Step();
    }

    /// <summary>
    /// Both Program's read loop and Wait stop as soon as this becomes true.
    /// </summary>
    public bool Done { get { return Application.quitRequested; } }

    /// <summary>
    /// At targetFrameRate 30 each frame is 1/30 s. A rate of 0 or below falls back to 60, giving
    /// 1/60 s.
    /// </summary>
    static float FrameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }

    static void Say(string line) { Engine.Output.WriteLine(line); }

    public void Wait(float seconds)
    {
        // The 1e-4 slack keeps float drift from adding a frame, so 0.5 s at 60 fps runs exactly 30
        // frames. A time shorter than one frame still runs one frame, so 0.01 s runs one 1/60 s
        // frame.
        for (float t = 0; t < seconds - 1e-4f && !Done; t += FrameTime) Engine.Frame(FrameTime);
    }

    /// <summary>One frame; after a scene load, one more so the new scene has started.</summary>
    static void Step()
    {
        if (Engine.Frame(FrameTime)) Engine.Frame(FrameTime);
    }

    public void Execute(string line)
    {
        // A null separator splits on any whitespace, and dropping empty entries makes repeated
        // spaces harmless.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        string name = w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "click":
                // The optional third word is a 1-based position among the matching buttons, so
                // "click Buy 2" takes the second one. A position past the end gives null and is
                // reported.
                Button button = Active<Button>(name).Where(b => b.interactable).ElementAtOrDefault(w.Length > 2 ? int.Parse(w[2]) - 1 : 0);
                if (button == null) { Say("no active, interactable button " + name); return; }
                button.onClick.Invoke();
                break;
            case "press":
            case "release":
            case "drag":
                GameObject target = Engine.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
                if (target == null) { Say("no active object " + name); return; }
                // The drag offset is used only when both x and y are given. Otherwise it is zero.
                Pointer(target, w[0], w.Length > 3 ? new Vector2(Number(w[2]), Number(w[3])) : Vector2.zero);
                break;
            case "pick":
                Dropdown drop = Active<Dropdown>(name).FirstOrDefault();
                if (drop == null) { Say("no active dropdown " + name); return; }
                drop.value = int.Parse(w[2]);
                break;
            case "key":
                // Enum.Parse is case-sensitive and throws on a name that is not a KeyCode.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name));
                break;
            case "tilt":
                // Only the x axis is set. It returns without a frame, so the tilt takes effect on
                // the next frame some later command runs.
                Input.acceleration = new Vector3(Number(name), 0, 0);
                return;
            case "wait":
                Wait(Number(name));
                return;
            case "show":
                Show();
                return;
            default:
                Say("unknown command: " + w[0]);
                return;
        }
        // Only the click, press, release, drag, pick and key commands reach this point. Their
        // effects play out in one frame here, or two if a scene loaded.
        Step();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same in every locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static System.Collections.Generic.IEnumerable<T> Active<T>(string name) where T : Component
    {
        return Engine.LiveObjects().Where(g => g.name == name && g.activeInHierarchy)
            .Select(g => g.GetComponent<T>()).Where(c => c != null);
    }

    static void Pointer(GameObject target, string kind, Vector2 delta)
    {
        // For a 1920×1080 screen and a delta of 100 0, down is sent at (960,540) and drag and up
        // at (1060,540). A press sends only down, a release only up, and a drag all three, in that
        // order, to each handler on the object.
        var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
        foreach (Component c in target.GetComponents<Component>())
        {
            if (kind != "release" && c is IPointerDownHandler down) down.OnPointerDown(new PointerEventData { position = start });
            if (kind == "drag" && c is IDragHandler drag) drag.OnDrag(new PointerEventData { position = start + delta });
            if (kind != "press" && c is IPointerUpHandler up) up.OnPointerUp(new PointerEventData { position = start + delta });
        }
    }

    /// <summary>The scene's name, then each active Text, Button and part-filled Image in order.</summary>
    public void Show()
    {
        Say("scene: " + SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.LiveObjects().Where(g => g.activeInHierarchy))
        {
            if (go.GetComponent<Text>() is Text text && text.enabled) Say(go.name + ": " + text.text);
            if (go.GetComponent<Button>() is Button b && b.enabled) Say("[" + go.name + "]" + (b.interactable ? "" : " off"));
            // Only fills below 1 are printed, rounded to two places, so 0.3333 prints as 0.33.
            if (go.GetComponent<Image>() is Image img && img.enabled && img.fillAmount < 1)
                Say(go.name + " fill " + Math.Round(img.fillAmount, 2).ToString(CultureInfo.InvariantCulture));
        }
    }
}
