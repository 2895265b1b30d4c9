// The example host: registers the scenes and prefabs, loads Cover, and runs one command a line
// from standard input, stepping frames as the engine's player would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Host
{
    /// <summary>
    /// Each engine step advances 0.02 seconds of game time, so one second of play is 50 steps.
    /// </summary>
    const float Frame = 0.02f;

    public static void Main()
    {
        // The cover is built and has run one frame before the first command is read.
        Start();
        string line;
        // Reading stops at the end of input or at a line that is "quit" once surrounding spaces
        // are trimmed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // With piped input the command is echoed, so a transcript shows each command above the
            // output it caused.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Run(line);
        }
    }

    /// <summary>A fresh engine with the game's scenes, at the cover.</summary>
    public static void Start()
    {
        EngineHost.Reset();
        // Registration comes after the reset and before the load, which asks for a scene name
        // registered there.
        Scenes.Register();
        SceneManager.LoadScene("Cover");
        // One step lets the cover's components run their first frame.
        EngineHost.Step(Frame);
    }

    public static void Wait(float seconds)
    {
        // The step count is seconds divided by the frame length, rounded: "wait 1" gives 50 steps
        // and "wait 0.5" gives 25.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) EngineHost.Step(Frame);
    }

    /// <summary>An active object by path from its root, such as "UI/Win/Star1".</summary>
    public static GameObject Find(string path)
    {
        // GameObject.Find returns only active objects, so anything under an inactive parent is not
        // found.
        return GameObject.Find(path);
    }

    /// <summary>Runs one command, then one frame so that what it started gets going.</summary>
    public static void Run(string line)
    {
        List<string> words = Words(line);
        if (words.Count == 0) return;
        // A missing argument makes the indexing below throw, and the catch prints its message.
        string[] a = words.Skip(1).ToArray();
        try
        {
            switch (words[0])
            {
                // Wait has already stepped the frames, so no extra frame follows.
                case "wait": Wait(Number(a[0])); return;
                case "tap":
                    // With no third word the argument is null; otherwise an active object at that
                    // path wins, then an invariant-culture float, then the raw text, so "tap UI
                    // ShowInfo 2.5" sends 2.5f unless an object at path "2.5" is active.
                    object arg = a.Length < 3 ? null : (object)Find(a[2]) ?? (float.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : (object)a[2]);
                    // SendMessage calls the named method on every component of the object.
                    Object(a[0]).SendMessage(a[1], arg);
                    break;
                case "press":
                    // Every component that takes pointer-down gets the call, each with a new empty
                    // event.
                    foreach (IPointerDownHandler handler in Object(a[0]).GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
                    break;
                case "post": NotificationCenter.DefaultCenter.PostNotification(null, a[0]); break;
                case "axis": CrossPlatformInputManager.SetAxis(a[0], Number(a[1])); break;
                case "velocity": Object(a[0]).GetComponent<Rigidbody>().velocity = new Vector3(Number(a[1]), Number(a[2]), Number(a[3])); break;
                // Only the word "enter" counts as entering; any other word is treated as exit.
                case "trigger": EngineHost.Trigger(Object(a[0]), Object(a[1]), a[2] == "enter"); break;
                // "none" passes a null collider, so the wheel is no longer grounded on anything.
                case "ground": EngineHost.Ground(Object(a[0]).GetComponent<WheelCollider>(), a[1] == "none" ? null : Object(a[1]).GetComponent<Collider>()); break;
                case "scene": SceneManager.LoadScene(a[0]); break;
                // Show and prefs only print, so they return before the frame step and do not
                // advance the game.
                case "show": Show(a.Length == 0 ? null : Object(a[0])); return;
                case "prefs":
                    // Sorting by key keeps the listing in the same order from run to run.
                    foreach (var pair in PlayerPrefs.All().OrderBy(p => p.Key)) Console.WriteLine(pair.Key + " = " + pair.Value);
                    return;
                default: Console.WriteLine("Commands: wait S, tap PATH METHOD [ARG], press PATH, post NAME, axis NAME VALUE, velocity PATH X Y Z, trigger PATH OTHER enter|exit, ground PATH OTHER|none, scene NAME, show [PATH], prefs, quit"); return;
            }
        }
        catch (Exception e)
        {
            // A failed command prints its message and returns early, so no frame is stepped for
            // it.
            Console.WriteLine(e.Message);
            return;
        }
        EngineHost.Step(Frame);
    }

    static GameObject Object(string path)
    {
        // Throwing here sends a bad path to the catch in Run, which prints this message.
        return Find(path) ?? throw new ArgumentException("No active object at " + path);
    }

    static float Number(string text)
    {
        // Invariant culture makes "0.5" parse the same under any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>Splits on spaces; a "quoted part" stays one word.</summary>
    static List<string> Words(string line)
    {
        var words = new List<string>();
        // After splitting on quotes, even-indexed parts lie outside quotes and odd-indexed ones
        // inside: `tap "UI/Win" Open` gives "tap ", "UI/Win", " Open", hence the words tap,
        // UI/Win, Open. An unclosed quote runs to the end of the line, and "" gives an empty word.
        string[] parts = line.Split('"');
        for (int i = 0; i < parts.Length; i++)
        {
            if (i % 2 == 1) words.Add(parts[i]);
            else words.AddRange(parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        return words;
    }

    /// <summary>
    /// The active objects with their texts and images; with an object, that object's tree, inactive
    /// parts included, and its components' public fields.
    /// </summary>
    static void Show(GameObject target)
    {
        if (target == null)
        {
            // Without a target only active roots and their active children are listed.
            foreach (GameObject root in EngineHost.Roots()) Tree(root.transform, 0, false);
            return;
        }
        // Transform is left out; each other component prints its public instance fields as
        // name=value.
        foreach (Component c in target.GetComponents<Component>().Where(c => !(c is Transform)))
            Console.WriteLine("  [" + c.GetType().Name + "] " + string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(f => f.Name + "=" + Value(f.GetValue(c)))));
        // The target's own tree includes inactive children, marked as such.
        Tree(target.transform, 0, true);
    }

    static string Value(object value)
    {
        // Strings are tested before IEnumerable because a string is also enumerable and would
        // otherwise print as a list of characters.
        if (value is string s) return "\"" + s + "\"";
        if (value is System.Collections.IEnumerable items) return "[" + string.Join(" ", items.Cast<object>().Select(Value)) + "]";
        // A destroyed Unity object compares equal to null through Unity's overloaded ==, so it
        // prints "null" rather than failing on its name.
        if (value is UnityEngine.Object o) return o == null ? "null" : o.name;
        return value == null ? "null" : value.ToString();
    }

    static void Tree(Transform t, int depth, bool inactive)
    {
        GameObject go = t.gameObject;
        // An inactive object is skipped along with its whole subtree unless inactive parts were
        // asked for.
        if (!go.activeSelf && !inactive) return;
        string line = new string(' ', depth * 2) + go.name;
        if (!go.activeSelf) line += " (inactive)";
        // Zero scale is how hidden tweens are built, so it is reported apart from inactivity.
        if (t.localScale == Vector3.zero) line += " (hidden)";
        // The world position is printed only for objects moved from their parent's origin.
        if (t.localPosition != Vector3.zero) line += " at " + t.position;
        Text text = go.GetComponent<Text>();
        if (text != null && text.text.Length > 0) line += " \"" + text.text + "\"";
        Image image = go.GetComponent<Image>();
        // An image shows "off" when disabled, its fill to two decimals when under 1, and its
        // sprite's name when it has one.
        if (image != null) line += " image" + (image.enabled ? "" : " off") + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00") : "") + (image.sprite != null ? " " + image.sprite.name : "");
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Tree(t.GetChild(i), depth + 1, inactive);
    }
}
