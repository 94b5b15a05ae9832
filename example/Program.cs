using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part in a console: opens the first scene (or the one named), then takes one command a
/// line (click NAME, key Escape, wait SECONDS, load SCENE) and prints what the screen shows.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        if (args.Length > 0)
        {
            SceneManager.LoadScene(args[0]);
        }
        else
        {
            SceneManager.LoadScene(0);
        }
        // LoadScene only marks the scene as pending, so this frame is what builds it and calls
        // Start before the first print.
        PlayerLoop.RunFrame();
        PrintScreen();

        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Command(string line)
    {
        // The line splits into at most two parts, so a name may hold spaces, and extra spaces are
        // trimmed: "click  Play" gives verb "click" and argument "Play".
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                // Only an active object is found, so the buttons under a hidden pause menu report
                // as missing.
                var button = Find(argument)?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("No active button named '" + argument + "'.");
                    return;
                }
                button.onClick.Invoke();
                PlayerLoop.RunFrame();
                break;
            case "key":
                // Enum.Parse throws on any name that is not a KeyCode member.
                Input.SetKeyDown(Enum.Parse<KeyCode>(argument));
                PlayerLoop.RunFrame();
                break;
            case "wait":
                // Seconds become whole frames at 60 a second: "wait 1.9" runs 114 frames and "wait
                // 0.1" runs 6. While timeScale is 0 the frames still run, but scaled time stands
                // still.
                int frames = (int)Math.Round(double.Parse(argument, CultureInfo.InvariantCulture) * PlayerLoop.FramesPerSecond);
                for (int i = 0; i < frames; i++)
                {
                    PlayerLoop.RunFrame();
                }
                break;
            case "load":
                SceneManager.LoadScene(argument);
                PlayerLoop.RunFrame();
                break;
            default:
                Console.WriteLine("Commands: click NAME, key Escape, wait SECONDS, load SCENE.");
                return;
        }
        // After a quit nothing is printed, and Main's loop stops at its next check.
        if (!Application.quitRequested)
        {
            PrintScreen();
        }
    }

    public static GameObject Find(string name)
    {
        return PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    static void PrintScreen()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("== " + scene.name + " (" + scene.buildIndex + ")  timeScale " + Time.timeScale
            + "  move " + OnOff(AC.KickStarter.stateHandler.movementOn) + "  interact " + OnOff(AC.KickStarter.stateHandler.interactionOn));
        // A button's label shows as the button's own.
        foreach (var o in PlayerLoop.objects.Where(o => o.activeInHierarchy && !(o.transform.parent && o.transform.parent.GetComponent<Button>())))
        {
            // An object is printed only if it has something to show, and its position is listed
            // only when it is off the origin.
            var shown = new List<string>();
            Vector3 p = o.transform.position;
            if (p.x != 0 || p.y != 0 || p.z != 0)
            {
                shown.Add(string.Format(CultureInfo.InvariantCulture, "at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
            }
            var text = o.GetComponent<Text>();
            if (text)
            {
                shown.Add("\"" + text.text + "\"");
            }
            var button = o.GetComponent<Button>();
            if (button)
            {
                // This needs a Text on the button or below it, which Scenes.AddButton always
                // gives.
                shown.Add("[" + button.GetComponentInChildren<Text>().text + "]");
            }
            var renderer = o.GetComponent<Renderer>();
            if (renderer && !renderer.enabled)
            {
                shown.Add("renderer off");
            }
            var animator = o.GetComponent<Animator>();
            if (animator && animator.lastTrigger != null)
            {
                shown.Add("trigger " + animator.lastTrigger);
            }
            if (shown.Count > 0)
            {
                Console.WriteLine("  " + o.name + " " + string.Join("  ", shown));
            }
        }
    }

    static string OnOff(bool on)
    {
        return on ? "on" : "off";
    }
}
