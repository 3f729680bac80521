// The host's typed commands: wait, click, down/move/up, key, focus, pause, answer, gui, show, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Reads one typed line, splits it into a verb and its argument, and turns it into engine input
/// followed by a frame or a run of time, so each command's effect has happened before the next line
/// is read. UI clicks go through Find, which matches objects by the tail of their hierarchy path,
/// and then through Clickable. show prints Visible, which walks the same paths and keeps the texts
/// that no zero alpha or zero scale hides.
/// </summary>
public static class Commands
{
    public static void Execute(string line)
    {
        // Splitting at most in two keeps every space inside the argument, so "gui Add coins"
        // yields the verb "gui" and the argument "Add coins". A blank line gives no parts and does
        // nothing.
        string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return;
        }
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        switch (parts[0])
        {
            case "wait":
                Engine.Run(Number(arg));
                break;
            case "click":
                Click(arg);
                Engine.Frame();
                break;
            case "down":
            case "move":
            case "up":
                // The argument is "x y" or "x y button", e.g. "120 300 1" gives x 120, y 300 and
                // button 1. Without a third value the button is 0, and move never uses it.
                string[] xy = arg.Split(' ');
                float x = Number(xy[0]), y = Number(xy[1]);
                int button = xy.Length > 2 ? int.Parse(xy[2]) : 0;
                if (parts[0] == "down")
                {
                    Engine.MouseDown(x, y, button);
                }
                else if (parts[0] == "up")
                {
                    Engine.MouseUp(x, y, button);
                }
                else
                {
                    Engine.MouseMove(x, y);
                }
                Engine.RunInput();
                break;
            case "key":
                // Key names match KeyCode members ignoring case, so "space" gives KeyCode.Space.
                Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Engine.RunInput();
                break;
            case "focus":
                Engine.Focus(bool.Parse(arg));
                Engine.Frame();
                break;
            case "pause":
                Engine.Pause(bool.Parse(arg));
                Engine.Frame();
                break;
            case "answer":
                if (!MobileNative.Answer(arg))
                {
                    Console.WriteLine("No alert button '" + arg + "'.");
                }
                Engine.Frame();
                break;
            case "gui":
                GUILayout.Click(arg);
                Engine.Frame();
                if (GUILayout.Drop(arg))
                {
                    Console.WriteLine("Gui '" + arg + "' ignored.");
                }
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                Engine.Frame();
                break;
            default:
                Console.WriteLine("Unknown command '" + parts[0] + "'.");
                break;
        }
    }

    /// <summary>
    /// The invariant culture keeps "0.5" meaning one half whatever the machine's locale; text that
    /// is not a number throws FormatException out of Execute.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // The live object whose path ends with the given path, e.g. "homeUI/playButton"; "PATH#N"
    // takes the N-th (from 0) of objects that share the path, such as the tiles of a list.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('#');
        // Without "#N" the index never reaches zero, so the loop scans every object and keeps the
        // last active match, or the first match if none is active. With "#N" it stops on the
        // (N+1)-th match it accepts; inactive matches after the first are not counted.
        int index = parts.Length > 1 ? int.Parse(parts[1]) : int.MaxValue;
        GameObject found = null;
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            Transform t = (Transform)o;
            // Prefixing both sides with "/" matches whole names only: "/Canvas/homeUI/playButton"
            // ends with "/homeUI/playButton", but a name like "bigplayButton" does not end with
            // "/playButton".
            if (("/" + PathOf(t)).EndsWith("/" + parts[0]) && (found == null || t.gameObject.activeInHierarchy))
            {
                found = t.gameObject;
                if (index-- == 0)
                {
                    break;
                }
            }
        }
        return found;
    }

    public static string PathOf(Transform t)
    {
        // Recurses up to the root, joining names with "/", e.g. "Canvas/homeUI/playButton".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    // A UI click: pointer down and up on the object, then its Button, unless the loading screen
    // covers it, the UI is blocked, or a CanvasGroup or a zero scale above it takes no clicks.
    public static bool Click(string path)
    {
        GameObject go = Find(path);
        // An object that is missing, inactive or not clickable gets a message and no events.
        if (go == null || !go.activeInHierarchy || !Clickable(go.transform))
        {
            Console.WriteLine("Click on '" + path + "' ignored.");
            return false;
        }
        PointerEventData data = new PointerEventData();
        foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
        {
            handler.OnPointerUp(data);
        }
        (go.GetComponent<Button>() ?? go.GetComponentInChildren<Button>())?.Press();
        return true;
    }

    static bool Clickable(Transform t)
    {
        UIBase ui = t.GetComponentInParent<UIBase>();
        // A LoaderBase anywhere in the world refuses every click, as does a blocked UIBase above
        // the object.
        if (ui != null && ui.IsBlocked || UnityEngine.Object.FindObjectOfType<LoaderBase>() != null)
        {
            return false;
        }
        for (; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && (!group.blocksRaycasts || !group.interactable) || t.localScale.x == 0f)
            {
                return false;
            }
        }
        return true;
    }

    // Each visible text with its path, then the debug panel's labels.
    public static List<string> Visible()
    {
        List<string> lines = new List<string>();
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
        {
            TMP_Text text = (TMP_Text)o;
            // Texts that are empty or hidden by Shown are left out.
            if (!string.IsNullOrEmpty(text.text) && Shown(text.transform))
            {
                lines.Add(PathOf(text.transform) + ": " + text.text);
            }
        }
        foreach (string label in GUILayout.Shown)
        {
            lines.Add("[debug] " + label);
        }
        return lines;
    }

    static bool Shown(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha <= 0f || t.localScale.x == 0f)
            {
                return false;
            }
        }
        return true;
    }

    static void Show()
    {
        foreach (string line in Visible())
        {
            Console.WriteLine(line);
        }
    }
}
