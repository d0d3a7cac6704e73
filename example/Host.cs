/*
 * Starts the game at its first registered scene, then turns one typed command per call into a
 * wait, a slider change, a trigger message or a SendMessage call on a named object. Each command
 * that completes, except show and a blank line, ends with Engine.Frame. A name that matches
 * nothing raises ArgumentException, which the caller reports.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: starts the game at its first scene and turns typed commands into what a player's
/// clicks, the physics and time would send.
/// </summary>
public static class Host
{
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>An object by name (an active one first), or a path of names such as Level1/Lock.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // Only the first name may match anywhere in the hierarchy. Active objects sort first
        // because false orders before true, and OrderBy keeps GameObject.All's order among equals.
        // For Level1/Lock, the first Level1 found is taken, then its direct child named Lock.
        GameObject go = GameObject.All.Where(g => g.name == names[0]).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
        // A step that finds no child leaves go null, which ends the loop and reaches the throw.
        for (int i = 1; go && i < names.Length; i++)
        {
            Transform t = go.transform;
            go = Enumerable.Range(0, t.childCount).Select(c => t.GetChild(c).gameObject).FirstOrDefault(g => g.name == names[i]);
        }
        if (!go) throw new ArgumentException("no object " + path);
        return go;
    }

    public static void Run(string line)
    {
        // Split stops at three parts, so a last argument keeps its inner spaces: "Obj Method a b"
        // passes "a b".
        string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "wait":
                Engine.Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(Find(w[1]).transform, "");
                // This is return rather than break, so show alone skips the Engine.Frame call
                // below.
                return;
            case "slide":
                Find(w[1]).GetComponent<Slider>().value = float.Parse(w[2], CultureInfo.InvariantCulture);
                break;
            case "enter":
            case "exit":
                Find(w[1]).SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(w[2]).GetComponent<Collider>());
                break;
            default:
                // With only one word, w[1] is out of range and the exception goes to the caller.
                Find(w[0]).SendMessage(w[1], w.Length > 2 ? Parse(w[2]) : null);
                break;
        }
        Engine.Frame();
    }

    /// <summary>
    /// The order of tries is int, then invariant float, then bool, else the text itself: "3" gives
    /// int 3, "0.5" gives float 0.5, "True" gives a bool and "left" stays a string.
    /// </summary>
    static object Parse(string arg)
    {
        int i;
        float f;
        bool b;
        if (int.TryParse(arg, out i)) return i;
        if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(arg, out b)) return b;
        return arg;
    }

    static void Show(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        string line = indent + go.name + (go.activeSelf ? "" : " (off)");
        if (go.GetComponent<Text>()) line += " \"" + go.GetComponent<Text>().text + "\"";
        if (go.GetComponent<Slider>()) line += " = " + go.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture);
        if (go.GetComponent<Image>()) line += " fill " + go.GetComponent<Image>().fillAmount.ToString(CultureInfo.InvariantCulture);
        if (go.GetComponent<AudioSource>()) line += " volume " + go.GetComponent<AudioSource>().volume.ToString(CultureInfo.InvariantCulture) + (go.GetComponent<AudioSource>().mute ? " muted" : "");
        // The world position is printed, but only for objects moved from their parent's origin.
        if (t.localPosition.magnitude > 0) line += " at " + t.position;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
