// The start: plays the game from typed commands, one a line, and after each prints a status line
// of what a player would see. Sounds and log lines print as they happen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    // Seconds of game time in one frame.
    public const float FrameLength = 0.25f;

    /// <summary>
    /// Stops once Quit has set Application.quitRequested or input ends; the quitting command's own
    /// status still prints.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line));
        }
    }

    /// <summary>
    /// LoadScene only marks MainMenu pending; the frame's end builds it, and RunFrame's extra frame
    /// runs its scripts' Start before the first status.
    /// </summary>
    public static string Start()
    {
        SceneManager.scenes["MainMenu"] = Scenes.BuildMainMenu;
        SceneManager.scenes["GameScene"] = Scenes.BuildGameScene;
        SceneManager.LoadScene("MainMenu");
        RunFrame();
        return Status();
    }

    // Applies the command's input and runs its frames; an unknown command or object only says so.
    public static string Command(string line)
    {
        // Splits at the first space only, so a name may contain spaces, such as "Main Camera"; a
        // lone word leaves the name empty.
        string[] words = line.Split(' ', 2);
        string name = words.Length > 1 ? words[1] : "";
        GameObject target = GameObject.Find(name);
        switch (words[0])
        {
            case "click":
                if (target == null || !Scenes.buttons.TryGetValue(target, out MonoBehaviour script))
                {
                    return "no button " + name + " is shown";
                }
                // The message goes to the object that carries the mapped script, not to the
                // button: "click Play" calls onPlayPressed on the MainMenu object.
                script.gameObject.SendMessage("on" + name + "Pressed");
                break;
            case "press":
                if (!Enum.TryParse(name, out KeyCode key))
                {
                    return "no key " + name;
                }
                // The key reads as down only during the frame run below; Engine.Frame clears it
                // after the updates.
                Input.Press(key);
                break;
            case "enter":
            case "leave":
            case "bump":
            case "hit":
                // A hit moves the newest shot in the scene, since copies are appended to
                // Engine.objects; the other kinds move the active Player-tagged object.
                GameObject mover = words[0] == "hit" ? Engine.objects.LastOrDefault(o => o.GetComponent<Projectile>() != null) : GameObject.FindGameObjectWithTag("Player");
                if (mover == null || target?.GetComponent<Collider>() == null)
                {
                    return "nothing to " + words[0] + " " + name;
                }
                Contact(mover, target, words[0]);
                break;
            case "wait":
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    return "wait takes seconds";
                }
                // With the frame after the switch this makes Round(seconds / FrameLength) frames,
                // at least one: "wait 1" gives 3 + 1, while "wait 0.1" gives only the last.
                for (int frame = 1; frame < MathF.Round(seconds / FrameLength); frame++)
                {
                    RunFrame();
                }
                break;
            default:
                return "unknown command: " + line;
        }
        RunFrame();
        return Status();
    }

    // Runs a frame, and when it ends in a scene load, the new scene's first frame too.
    private static void RunFrame()
    {
        // Engine.Frame scales the length by Time.timeScale, so paused frames still run scripts but
        // add no game time.
        Engine.Frame(FrameLength);
        if (Scenes.fresh)
        {
            Scenes.fresh = false;
            Engine.Frame(FrameLength);
        }
    }

    // Tells the scripts of both sides, each given the other's collider, or a collision with it.
    private static void Contact(GameObject a, GameObject b, string kind)
    {
        // A bump and a hit both become collisions; only enter and leave are trigger messages.
        string message = kind == "enter" ? "OnTriggerEnter" : kind == "leave" ? "OnTriggerExit" : "OnCollisionEnter";
        object Other(GameObject other) => message == "OnCollisionEnter" ? new Collision { gameObject = other } : other.GetComponent<Collider>();
        a.SendMessage(message, Other(b));
        // The target hears second, and SendMessage skips it if the mover's scripts have just
        // deactivated it.
        b.SendMessage(message, Other(a));
    }

    public static string Status()
    {
        List<string> parts = new List<string> { Scenes.current };
        // Only active text objects appear, as name and text, so the win counts show only while
        // WinMenu is active.
        parts.AddRange(Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<TextMeshProUGUI>() != null)
            .Select(o => o.name + " " + o.GetComponent<TextMeshProUGUI>().text));
        string[] menus = { "CreditsPanel", "PauseMenu", "WinMenu" };
        parts.Add("menus: " + string.Join(", ", menus.Where(menu => GameObject.Find(menu) != null).DefaultIfEmpty("none")));
        parts.Add("time " + Time.timeScale);
        parts.Add("cursor " + Cursor.lockState);
        if (Scenes.current == "GameScene")
        {
            GameObject player = Player.defaultInstance.gameObject;
            IEnumerable<string> models = player.transform.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.name);
            parts.Add("mask " + Player.maskMode + ", layer " + player.layer + ", model " + string.Join(", ", models.DefaultIfEmpty("none")));
        }
        // Prefabs were taken out of Engine.objects, so only shots fired into the scene are listed.
        parts.AddRange(Engine.objects.Where(o => o.GetComponent<Projectile>() != null).Select(o => o.name + " " + o.GetComponent<Rigidbody>().linearVelocity));
        // A top object still in Engine.objects but inactive is hidden; one that Destroy removed at
        // a frame's end is gone.
        parts.AddRange(Scenes.named.Where(o => !o.activeInHierarchy || !Engine.objects.Contains(o))
            .Select(o => o.name + (Engine.objects.Contains(o) ? " hidden" : " gone")));
        if (Scenes.controlSystem != null)
        {
            parts.Add("control system " + (Scenes.controlSystem.ShouldRunSystem() ? "updates" : "idle"));
        }
        return string.Join(" | ", parts);
    }
}
