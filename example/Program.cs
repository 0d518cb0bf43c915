using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Each line of standard input is one frame, the names of the keys
/// held ("D Space"), optionally led by a count ("30 D"), or one of the commands below, done before
/// the frame; it prints what a player would see change.
/// </summary>
public static class Program
{
    static int frame;
    static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

    public static void Main()
    {
        Host.SetDataPath(Path.Combine(Environment.CurrentDirectory, "save"));
        Directory.CreateDirectory(Application.persistentDataPath);
        SceneBuilder.Install();
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"frame {frame}: scene {scene.name}");
        Host.Load("SplashScreen");
        string line;
        while (!Host.Quitting && (line = Console.ReadLine()) != null)
        {
            // A command's frame holds no keys.
            List<string> words = Command(line) ? new List<string>() : line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int count;
            if (words.Count > 0 && int.TryParse(words[0], out count)) words.RemoveAt(0);
            else count = 1;
            List<KeyCode> keys = new List<KeyCode>();
            foreach (string word in words)
            {
                if (Enum.TryParse(word, true, out KeyCode key)) keys.Add(key);
                else Console.WriteLine($"unknown key {word}");
            }
            for (int i = 0; i < count && !Host.Quitting; i++)
            {
                Host.Hold(keys);
                frame++;
                Host.Frame();
                Report();
            }
        }
        Console.WriteLine(Host.Quitting ? $"frame {frame}: quit" : $"frame {frame}: end of input");
    }

    // "type TEXT" submits the text in the open console's field, "click NAME" clicks a UI element; and
    // the editor's part: "menu PATH" runs a menu item, "pick FILE" is the file a file panel picks,
    // "window LABEL" clicks a button of the shown window, "gizmos" draws and prints the scene's gizmos.
    static bool Command(string line)
    {
        string[] parts = line.Split(' ', 2);
        string argument = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "type":
                InputField field = Host.Objects.Select(o => o.GetComponent<InputField>())
                    .FirstOrDefault(f => f != null && f.GetComponentInParent<Canvas>() is Canvas canvas && canvas.enabled);
                if (field == null || !Host.Submit(field, argument)) Console.WriteLine("no open field to type into");
                return true;
            case "click":
                if (!Host.Click(GameObject.Find(argument))) Console.WriteLine($"nothing to click at {argument}");
                return true;
            case "menu":
                if (!Host.RunMenuItem(argument)) Console.WriteLine($"no menu item {argument}");
                return true;
            case "pick":
                Host.PickedFile = argument;
                return true;
            case "window":
                if (Host.Shown == null) Console.WriteLine("no window shown");
                else Host.Click(argument);
                return true;
            case "gizmos":
                Host.DrawGizmos();
                foreach (var gizmo in Host.Gizmos)
                {
                    Console.WriteLine($"gizmo at ({Round(gizmo.center.x)}, {Round(gizmo.center.y)}) radius {Round(gizmo.radius)}");
                }
                return true;
        }
        return false;
    }

    // Prints what changed since the last frame: the menu entry, the player, the boss, where a grid-snapped
    // object stands, the time scale, the editor's window, and texts and canvases that are shown or hidden.
    static void Report()
    {
        Dictionary<string, string> now = new Dictionary<string, string>();
        foreach (GameObject o in Host.Objects)
        {
            if (o.GetComponent<InterStageSelection>() is InterStageSelection menu) now["menu entry"] = menu.selection.ToString();
            if (o.GetComponent<Options>() is Options options) now["options entry"] = options.selection.ToString();
            // The player shows once his Start has found the bars.
            if (o.CompareTag("Player") && o.GetComponent<HealthController>() is HealthController health && health.HealthUI != null)
            {
                now["player at"] = $"({Round(o.transform.position.x)}, {Round(o.transform.position.y)})";
                now["health"] = health.health.ToString("0");
                now["stamina"] = o.GetComponent<TimeController>().Stamina.ToString("0.0");
            }
            if (o.GetComponent<EditModeGridSnap>() != null) now[o.name + " at"] = $"({Round(o.transform.position.x)}, {Round(o.transform.position.y)}, {Round(o.transform.position.z)})";
            if (o.GetComponent<KikstarterBossBehaviour>() is KikstarterBossBehaviour boss) now["boss attacking"] = boss.isAttacking.ToString();
            if (o.GetComponent<Text>() is Text text) now["text " + o.name] = text.enabled && text.text != "" ? "\"" + text.text.Trim().Replace("\n ", " / ") + "\"" : "hidden";
            if (o.GetComponent<Canvas>() is Canvas canvas) now["canvas " + o.name] = canvas.enabled ? "shown" : "hidden";
        }
        now["time scale"] = Time.timeScale.ToString("0.0");
        if (Host.Shown != null) now["window"] = $"{Host.Shown.GetType().Name} {XMLEditor.processPath}";
        // A thing hidden from the start is not news; one hidden after it was shown is.
        foreach (var pair in now.Where(p => shown.TryGetValue(p.Key, out string before) ? before != p.Value : p.Value != "hidden"))
        {
            Console.WriteLine($"frame {frame}: {pair.Key} {pair.Value}");
        }
        shown.Clear();
        foreach (var pair in now) shown[pair.Key] = pair.Value;
    }

    // One decimal, and no "-0.0" for a value that rounds to zero.
    static string Round(float value) => (Math.Round(value, 1) + 0.0).ToString("0.0");
}
