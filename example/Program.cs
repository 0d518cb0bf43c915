using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Each line of standard input is one frame, the names of the keys
/// held ("D Space"), optionally led by a count ("30 D"); it prints what a player would see change.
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
            List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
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

    // Prints what changed since the last frame: the menu entry, the player, and texts that appear.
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
            if (o.GetComponent<Text>() is Text text && text.enabled && text.text != "") now["text " + o.name] = "\"" + text.text + "\"";
        }
        foreach (var pair in now.Where(p => !shown.TryGetValue(p.Key, out string before) || before != p.Value))
        {
            Console.WriteLine($"frame {frame}: {pair.Key} {pair.Value}");
        }
        shown.Clear();
        foreach (var pair in now) shown[pair.Key] = pair.Value;
    }

    // One decimal, and no "-0.0" for a value that rounds to zero.
    static string Round(float value) => (Math.Round(value, 1) + 0.0).ToString("0.0");
}
