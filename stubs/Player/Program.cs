// Stands in for the Unity player: loads a scene from the scene table, runs frames and feeds input from typed commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// Reads commands from standard input after loading the scene named by the first argument (Login by
/// default) and running one frame; each command sets input or acts on an object found by path, then
/// advances the world, and a failing command prints its error without ending the loop. Unlike the
/// Unity player, which runs frames continuously on its own, frames here run only when a command or
/// a wait asks for them.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every frame advances time by exactly this step, whereas Unity's player measures deltaTime
    /// from the real time each frame took.
    /// </summary>
    const float FrameTime = 1f / 60f;

    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        EngineHost.Scenes = new Dictionary<string, string[]>
        {
            { "Login", new[] { "UI/Login" } },
            { "ClientUI", new[] { "UI/ClientUI" } },
            { "Robot", new[] { "Robot" } },
            { "Tweens", new[] { "Demo/Tweens" } },
            { "Inventory", new[] { "Demo/Inventory" } },
        };
        string scene = args.Length > 0 ? args[0] : "Login";
        if (!EngineHost.Scenes.ContainsKey(scene))
        {
            Console.Error.WriteLine("unknown scene '" + scene + "'; scenes: " + string.Join(", ", EngineHost.Scenes.Keys));
            return 2;
        }
        EngineHost.LoadScene(scene);
        EngineHost.RunFrame(FrameTime);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            if (line == "quit")
                break;
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Console.Out.Flush();
        }
        EngineHost.Quit();
        Console.Out.Flush();
        // The player process ends here, whatever threads the scripts still run.
        Environment.Exit(0);
        return 0;
    }

    static void Execute(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string cmd = w[0];
        switch (cmd)
        {
            case "wait":
                Need(w, 2, "wait <seconds>");
                Wait(Number(w[1], "wait <seconds>"));
                return;
            case "show":
                if (w.Length > 1)
                    Printer.Show(Find(Rest(line, 1)));
                else
                    foreach (GameObject root in new List<GameObject>(EngineHost.Roots))
                        Printer.Show(root);
                return;
            case "inspect":
                Need(w, 3, "inspect <path> <Type>");
                Printer.Inspect(Find(Rest(line, 1, 1)), w[w.Length - 1]);
                return;
            case "press":
                Need(w, 2, "press <KeyCode>");
                KeyCode key = Key(w[1]);
                EngineHost.SetKey(key, true);
                Frame();
                EngineHost.SetKey(key, false);
                break;
            case "hold":
            case "release":
                Need(w, 2, cmd + " <KeyCode>");
                EngineHost.SetKey(Key(w[1]), cmd == "hold");
                break;
            case "mouse":
                Need(w, 3, "mouse <button> down|up");
                if (w[2] != "down" && w[2] != "up")
                    throw new ArgumentException("usage: mouse <button> down|up");
                EngineHost.SetMouseButton((int)Number(w[1], "mouse <button 0|1|2> down|up"), w[2] == "down");
                break;
            case "axis":
                Need(w, 3, "axis <name> <value>");
                EngineHost.SetAxis(Rest(line, 1, 1), Number(w[w.Length - 1], "axis <name> <value>"));
                break;
            case "click":
                Need(w, 2, "click <path>");
                EngineHost.Click(Find(Rest(line, 1)));
                break;
            case "select":
                Need(w, 3, "select <path> <value>");
                GameObject go = Find(Rest(line, 1, 1));
                UIPopupList list = go.GetComponent<UIPopupList>();
                if (list == null)
                    throw new ArgumentException("no UIPopupList on " + Printer.PathOf(go));
                list.value = w[w.Length - 1];
                break;
            case "scene":
                Need(w, 2, "scene <name>");
                if (!EngineHost.Scenes.ContainsKey(w[1]))
                    throw new ArgumentException("unknown scene '" + w[1] + "'; scenes: " + string.Join(", ", EngineHost.Scenes.Keys));
                EngineHost.LoadScene(w[1]);
                break;
            default:
                throw new ArgumentException("unknown command '" + cmd + "'; commands: wait, press, hold, release, mouse, axis, click, select, show, inspect, scene, quit");
        }
        Frame();
    }

    // One frame. When a script loaded another scene during it, one more, so that the new scene has had its first
    // frame (Start, Update) before the next command, as Unity's first frame of a scene has before it is drawn.
    static void Frame()
    {
        HashSet<GameObject> before = new HashSet<GameObject>(EngineHost.Roots);
        EngineHost.RunFrame(FrameTime);
        bool gone = false, added = false;
        foreach (GameObject go in before)
            gone |= go == null;
        foreach (GameObject go in EngineHost.Roots)
            added |= !before.Contains(go);
        if (gone && added)
            EngineHost.RunFrame(FrameTime);
    }

    // Runs frames at 60 a second, paced against the wall clock.
    static void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds * 60f);
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 1; i <= frames; i++)
        {
            EngineHost.RunFrame(FrameTime);
            int ahead = (int)(i * 1000.0 / 60.0 - clock.Elapsed.TotalMilliseconds);
            if (ahead > 0)
                Thread.Sleep(ahead);
        }
    }

    static void Need(string[] w, int count, string usage)
    {
        if (w.Length < count)
            throw new ArgumentException("usage: " + usage);
    }

    static float Number(string s, string usage)
    {
        float f;
        if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
            throw new ArgumentException("not a number '" + s + "'; usage: " + usage);
        return f;
    }

    // The line after the first `skip` words, without the last `dropLast` words (paths may hold spaces).
    static string Rest(string line, int skip, int dropLast = 0)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        return string.Join(" ", w, skip, w.Length - skip - dropLast);
    }

    static GameObject Find(string path)
    {
        GameObject go = EngineHost.FindPath(path);
        if (go == null)
            throw new ArgumentException("no object at '" + path + "'");
        return go;
    }

    // Key names as in KeyCode (any case); a lone digit means the number-row key.
    static KeyCode Key(string name)
    {
        if (name.Length == 1 && char.IsDigit(name[0]))
            name = "Alpha" + name;
        KeyCode key;
        if (!Enum.TryParse(name, true, out key) || int.TryParse(name, out _))
            throw new ArgumentException("unknown KeyCode '" + name + "'");
        return key;
    }
}
