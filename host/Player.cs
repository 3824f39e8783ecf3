/*
 * Drives the game from typed commands. The constructor boots the scenes from the data directory
 * and steps one frame. Run then splits each line into a command word and an argument, and most
 * commands find their target object by hierarchy path. After an action, Run steps one more frame,
 * so the game's reaction has run before the text is returned. The wait, show and scene commands,
 * unknown commands and blank lines return without that extra frame. Find and PathOf use the same
 * "root/child/..." path form, so paths that Show prints can be typed back into commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: boots the game, runs frames at a fixed frame time and does what a player
/// does, one typed command at a time. Returns what the command prints.
/// </summary>
public class Player
{
    /// <summary>
    /// One frame is 0.02 simulated seconds, so one simulated second is 50 frames.
    /// </summary>
    public const float FrameTime = 0.02f;
    /// <summary>
    /// A drag is spread over this many frames, each moving the mouse by an equal share.
    /// </summary>
    const int DragFrames = 5;

    public Player(string dataDir)
    {
        Scenes.Boot(dataDir);
        // The single frame after booting lets the booted objects run once before the first command
        // is read.
        Frames(1);
    }

    public void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Step(FrameTime);
    }

    /// <summary>
    /// The frame count is rounded and kept at least one: wait 1 gives 50 frames, wait 0.1 gives 5,
    /// and wait 0 still gives 1.
    /// </summary>
    public void Wait(float seconds) => Frames(Math.Max(1, (int)Math.Round(seconds / FrameTime)));

    /// <summary>The live object at a hierarchy path (root/child/...), active or not.</summary>
    public static GameObject Find(string path)
    {
        // Leading and trailing slashes are dropped, so "/Canvas/a/" and "Canvas/a" match the same
        // object; the first segment names a root object.
        string[] parts = path.Trim('/').Split('/');
        // Several roots may share a name; each is tried in turn until one holds the rest of the
        // path.
        foreach (var go in Engine.AllObjects().Where(g => g.transform.parent == null && g.name == parts[0]))
        {
            var t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
            if (t != null) return t.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Builds the path root first by recursing to the parent, in the same form that Find accepts.
    /// </summary>
    public static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    public string Run(string line)
    {
        // The line splits into at most two pieces, so the argument keeps its inner spaces (the
        // text of "type", the path of "drag").
        string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and does not advance a frame.
        if (w.Length == 0) return "";
        string arg = w.Length > 1 ? w[1].Trim() : "";
        string cmd = w[0].ToLowerInvariant();
        string result;
        switch (cmd)
        {
            // A button that is not interactable is refused before anything runs; otherwise the
            // pointer entries fire first (with a frame between them) and then the press.
            case "click": result = Target<Button>(arg, b => { if (!b.interactable) return "not interactable"; Touch(b); b.Press(); return null; }); break;
            // Flips the toggle and reports its new state, for example "isOn=True".
            case "toggle": result = Target<Toggle>(arg, t => { t.isOn = !t.isOn; return "isOn=" + t.isOn; }); break;
            case "type":
                {
                    // The first space ends the path, so the path cannot contain spaces but the
                    // text can; with no space the text is empty, which clears the field.
                    int sp = arg.IndexOf(' ');
                    string path = sp < 0 ? arg : arg.Substring(0, sp), text = sp < 0 ? "" : arg.Substring(sp + 1);
                    var go = Find(path);
                    if (go == null) { result = "no object " + path; break; }
                    var field = go.GetComponent<InputField>();
                    var label = go.GetComponent<Text>();
                    // An InputField on the object wins over a Text on it.
                    if (field != null) field.text = text; else if (label != null) label.text = text; else { result = "no input at " + path; break; }
                    result = null;
                    break;
                }
            case "tap":
                {
                    var go = Find(arg);
                    if (go == null || !go.activeInHierarchy) { result = go == null ? "no object " + arg : arg + " is not active"; break; }
                    // The loop is by message first, so every behaviour gets OnMouseDown before any
                    // gets OnMouseUp, then OnMouseUpAsButton.
                    foreach (var m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" })
                        foreach (var mb in go.GetComponents<MonoBehaviour>()) Engine.Call(mb, m);
                    result = null;
                    break;
                }
            case "drag":
                {
                    // The last space splits the argument, so the path may contain spaces and the
                    // final word is the distance.
                    int sp = arg.LastIndexOf(' ');
                    // Invariant culture makes "1.5" parse the same whatever the machine's locale.
                    if (sp < 0 || !float.TryParse(arg.Substring(sp + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)) { result = "usage: drag PATH DX"; break; }
                    string path = arg.Substring(0, sp);
                    var go = Find(path);
                    if (go == null || !go.activeInHierarchy) { result = go == null ? "no object " + path : path + " is not active"; break; }
                    var mbs = go.GetComponents<MonoBehaviour>();
                    // Down once, then each step moves the mouse and sends OnMouseDrag before a
                    // frame. For dx 100 that is five steps of 20, then up.
                    foreach (var mb in mbs) Engine.Call(mb, "OnMouseDown");
                    for (int i = 0; i < DragFrames; i++)
                    {
                        Input.mousePosition.x += dx / DragFrames;
                        foreach (var mb in mbs) Engine.Call(mb, "OnMouseDrag");
                        Frames(1);
                    }
                    foreach (var mb in mbs) Engine.Call(mb, "OnMouseUp");
                    // The rotation is read before Run's trailing frame, so it shows the state
                    // right after the last drag frame.
                    result = "rotation y=" + go.transform.eulerAngles.y.ToString("0.##", CultureInfo.InvariantCulture);
                    break;
                }
            case "key": Input.Tap(arg); result = null; break;
            case "hold": Input.Press(arg); result = null; break;
            case "release": Input.Release(arg); result = null; break;
            case "axis":
                {
                    var a = arg.Split(' ');
                    // Needs exactly a name and a number: "axis Horizontal 1" passes, "axis
                    // Horizontal" prints the usage.
                    if (a.Length != 2 || !float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) { result = "usage: axis NAME VALUE"; break; }
                    Input.SetAxis(a[0], v);
                    result = null;
                    break;
                }
            case "wait":
                // Negative or unreadable seconds print the usage. Wait does its own frames, so no
                // extra frame is added.
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) || s < 0) return "usage: wait SECONDS";
                Wait(s);
                return "";
            // Show, scene and unknown commands only read state, so they return without stepping a
            // frame.
            case "show": return Show();
            case "scene": return string.Join(", ", SceneManager.LoadedNames);
            default: return "unknown command: " + line.Trim() + " (click, toggle, type, tap, drag, key, hold, release, axis, wait, show, scene, quit)";
        }
        // Every action command gets this one frame after it, so the game has answered the action
        // before its output is printed.
        Frames(1);
        // A null result means there is nothing to print.
        return result ?? "";
    }

    /// <summary>A touch on a button with pointer entries: down for one frame, then up.</summary>
    void Touch(Button b)
    {
        // Without an EventTrigger no pointer entries run; click still presses the button
        // afterwards.
        var trigger = b.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        if (trigger == null) return;
        trigger.OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
        Frames(1);
        trigger.OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
    }

    /// <summary>
    /// Checks in order: object missing, object inactive, component missing. Each gives its own
    /// message; otherwise the action's string (null for nothing) is returned.
    /// </summary>
    static string Target<T>(string path, Func<T, string> act) where T : Component
    {
        var go = Find(path);
        if (go == null) return "no object " + path;
        if (!go.activeInHierarchy) return path + " is not active";
        var c = go.GetComponent<T>();
        if (c == null) return "no " + typeof(T).Name + " at " + path;
        return act(c);
    }

    /// <summary>The active UI: each object with something to read or press, with its values.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        sb.AppendLine("scene: " + string.Join(", ", SceneManager.LoadedNames));
        // Only active roots are walked, and Walk skips any inactive child subtree.
        foreach (var root in Engine.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
            Walk(root.transform, sb);
        return sb.ToString().TrimEnd();
    }

    static void Walk(Transform t, StringBuilder sb)
    {
        // An inactive object hides its whole subtree, children included.
        if (!t.gameObject.activeInHierarchy) return;
        var parts = new List<string>();
        var text = t.GetComponent<Text>();
        // Newlines become a literal backslash-n, so each object stays on one output line.
        if (text != null && text.enabled && text.text != "") parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
        var image = t.GetComponent<Image>();
        // Fill is listed only when below full, for example 0.5 prints "fill=0.50".
        if (image != null && image.fillAmount < 1) parts.Add("fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        if (t.GetComponent<Button>() is Button b && b.enabled) parts.Add("[button]");
        if (t.GetComponent<Toggle>() is Toggle tg) parts.Add("[toggle " + (tg.isOn ? "on" : "off") + "]");
        if (t.GetComponent<Slider>() is Slider sl) parts.Add("value=" + sl.value.ToString("0.##", CultureInfo.InvariantCulture) + "/" + sl.maxValue.ToString("0.##", CultureInfo.InvariantCulture));
        if (t.GetComponent<InputField>() is InputField f) parts.Add("[input \"" + f.text + "\"]");
        var anim = t.GetComponent<Animation>();
        if (anim != null && anim.isPlaying) parts.Add("anim=" + anim.Playing + " at=" + (Vector2)t.position);
        // An object with nothing to list gets no line, but its children are still walked.
        if (parts.Count > 0) sb.AppendLine(PathOf(t) + " " + string.Join(" ", parts));
        foreach (Transform c in t) Walk(c, sb);
    }
}
