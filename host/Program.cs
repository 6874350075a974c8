/*
 * Reads the options, registers the scenes, loads the first one and runs one frame. It then reads
 * commands from standard input until "quit", end of input or the game quitting. Each command sets
 * the pointer, button or a key, sends a message, or reports the screen. Run then steps
 * FramesPerCommand frames so the game reacts before the next line is read. Find resolves object
 * names both for pointing and for send, and Look lists what is visible.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's start: builds the first scene (Pocetak, or --scene NAME) on the stand-in engine and
/// plays it from typed commands, one a line, printing what the game prints.
/// </summary>
public static class Program
{
    /// <summary>Frames run after each command: a little over the 0.13 s that a button waits.</summary>
    public const int FramesPerCommand = 6;

    public static int Main(string[] args)
    {
        string scene = "Pocetak";
        // Each option takes the next argument as its value, so an option given last with no value
        // is ignored, and unknown arguments are skipped one at a time.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--scene") scene = args[++i];
            else if (args[i] == "--screen")
            {
                // "800x600" gives width 800 and height 600. A value without an "x" or with
                // non-digits throws, from the array index or from int.Parse.
                string[] wh = args[++i].Split('x');
                EngineHost.ScreenSize(int.Parse(wh[0]), int.Parse(wh[1]));
            }
            else if (args[i] == "--data") EngineHost.DataFolder(args[++i]);
        }
        Scenes.Register();
        EngineHost.Load(scene);
        // The loaded scene gets one frame before any command is read.
        EngineHost.Frame();
        string line;
        // QuitCalled is checked before each read, so once the game quits no further line is
        // consumed.
        while (!EngineHost.QuitCalled && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Run(line);
        }
        return 0;
    }

    /// <summary>Runs one command line, then a few frames.</summary>
    public static void Run(string line)
    {
        // Runs of spaces collapse, and everything after the first word is rejoined with single
        // spaces as rest.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # run no frames.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        string rest = string.Join(" ", w.Skip(1));
        switch (w[0])
        {
            // Tap holds the button for exactly one frame, then releases it. The trailing frames
            // run with the button up, so a tap costs 1 + 6 = 7 frames.
            case "tap":
                if (!Point(rest)) return;
                EngineHost.Button(true);
                EngineHost.Frame();
                EngineHost.Button(false);
                break;
            // The button stays down across later move commands until an up, which makes drags
            // possible.
            case "down":
                if (!Point(rest)) return;
                EngineHost.Button(true);
                break;
            case "move":
                if (!Point(rest)) return;
                break;
            case "up":
                EngineHost.Button(false);
                break;
            case "key":
                // The word must match a KeyCode member name exactly, since TryParse is
                // case-sensitive here.
                if (!Enum.TryParse(rest, out KeyCode key)) { Say("no key " + rest); return; }
                EngineHost.Key(key);
                break;
            case "wait":
                // Wait parses the seconds in the invariant culture and returns before the fixed
                // frames. Only EngineHost.Run moves the game on for this command.
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) { Say("wait takes seconds"); return; }
                EngineHost.Run(s);
                return;
            case "send":
                // The words after METHOD are rejoined into one string argument. For example, "send
                // Skripta Foo a b" sends "a b" to Foo.
                if (w.Length < 3) { Say("send NAME METHOD [VALUE]"); return; }
                GameObject target = Find(w[1]);
                if (target == null) { Say("no object " + w[1]); return; }
                if (w.Length > 3) target.SendMessage(w[2], string.Join(" ", w.Skip(3)));
                else target.SendMessage(w[2]);
                break;
            // Look and unknown commands return early, so they run no frames and leave the game
            // where it was.
            case "look":
                foreach (string l in Look()) Say(l);
                return;
            default:
                Say("unknown command " + w[0] + " (tap, down, move, up, key, wait, send, look, quit)");
                return;
        }
        // The frames stop early if the game quits partway through.
        for (int i = 0; i < FramesPerCommand && !EngineHost.QuitCalled; i++) EngineHost.Frame();
    }

    static void Say(string s) => EngineHost.Output(s);

    /// <summary>Sets the pointer on an object's screen centre, or on a screen point "X Y".</summary>
    static bool Point(string where)
    {
        // Only exactly two numbers count as a screen point. Anything else, such as "3 4 5", is
        // looked up as an object name.
        string[] xy = where.Split(' ');
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            EngineHost.Pointer(x, y);
            return true;
        }
        GameObject g = Find(where);
        // Pointing by name fails with a message when the object is missing or there is no main
        // camera. The pointer is then left unchanged.
        if (g == null || Camera.main == null) { Say("no object " + where); return false; }
        Vector3 s = Camera.main.WorldToScreenPoint(g.transform.position);
        // Points outside 0..width and 0..height are refused rather than clamped.
        if (s.x < 0 || s.y < 0 || s.x > Screen.width || s.y > Screen.height) { Say(where + " is off the screen"); return false; }
        EngineHost.Pointer(s.x, s.y);
        return true;
    }

    /// <summary>An object by name, or Holder/Child; an active one before a hidden one.</summary>
    public static GameObject Find(string name)
    {
        // Only the last two parts are checked. "A/B/C" matches any C whose parent is named B,
        // whatever holds B.
        string[] parts = name.Split('/');
        IEnumerable<GameObject> all = EngineHost.Objects().Where(g => g.name == parts[parts.Length - 1]);
        if (parts.Length > 1) all = all.Where(g => g.transform.parent != null && g.transform.parent.name == parts[parts.Length - 2]);
        // OrderBy is stable, so among equally active matches the first in EngineHost.Objects order
        // wins. No match gives null.
        return all.OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
    }

    /// <summary>What the screen shows: the shown objects on screen with a renderer, then the frame's GUI draws.</summary>
    public static List<string> Look()
    {
        var lines = new List<string> { "scene " + EngineHost.Scene };
        Camera cam = Camera.main;
        foreach (GameObject g in EngineHost.Objects())
        {
            Renderer r = g.GetComponent<Renderer>();
            // Objects are skipped when there is no main camera, or when they are inactive, have no
            // renderer, or have a disabled renderer.
            if (cam == null || !g.activeInHierarchy || r == null || !r.enabled) continue;
            Vector3 s = cam.WorldToScreenPoint(g.transform.position);
            // A negative z means the point lies behind the camera.
            if (s.x < 0 || s.y < 0 || s.x > Screen.width || s.y > Screen.height || s.z < 0) continue;
            // Positions are rounded to whole pixels.
            string l = string.Format(CultureInfo.InvariantCulture, "{0} at {1:F0},{2:F0}", g.name, s.x, s.y);
            if (r.material.mainTexture) l += " texture " + r.material.mainTexture.name;
            if (g.GetComponent<TextMesh>() is TextMesh t && t.text != "") l += " text \"" + t.text + "\"";
            if (g.GetComponent<Animation>() is Animation a && a.isPlaying) l += " playing " + a.playing;
            lines.Add(l);
        }
        // GUI draws come after all objects, one line each with texture and rect.
        foreach (var (texture, rect) in EngineHost.Draws()) lines.Add("gui " + texture + " " + rect);
        return lines;
    }
}
