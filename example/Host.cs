/*
 * Reads text commands from standard input and applies each one to the stub engine. The commands
 * load scenes, write saved values, set the driving figures of the player's car, queue key presses,
 * call a script method by name, advance time in fixed frames and print the scene. Main registers
 * the scenes, opens scene 0 and then hands each line to Run. Time moves only inside wait, so
 * effects that need a frame, such as a queued key or a new scene's Start, appear only after a
 * later wait.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example's start: plays the engine's part. It opens the main menu, then runs the commands
/// it reads, one a line, until the input ends or the game quits (README).
/// </summary>
public static class Host
{
    const float FrameLength = 0.1f;

    public static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // A bad line, such as a missing argument or an unparsable number, throws here.
            // GetBaseException unwraps the TargetInvocationException that Tap's reflective call
            // adds, so the script's own message is printed.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("? " + e.GetBaseException().Message); }
        }
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one separator. A blank line gives an empty array, whose
        // FirstOrDefault is null and falls to the usage text.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case "play":
                LevelManager.levelNumber = int.Parse(w[1]);
                // 13 and 12 are the numbers Scenes registers Gameplay and Loading under, so both
                // values are set before the Loading scene is built.
                LoadingScript.leveltoload = 13;
                Engine.Load(12);
                break;
            case "save":
                // A value that parses as an int is stored as one, anything else as a float: save
                // best 12 stores int 12, save best 12.5 stores 12.5f. The stub's GetInt reads a
                // float entry as 0.
                if (int.TryParse(w[2], out int whole)) PlayerPrefs.SetInt(w[1], whole);
                else PlayerPrefs.SetFloat(w[1], Number(w[2]));
                break;
            case "drive":
                // Takes the first active handler. Outside Gameplay there is none, so the next line
                // throws, which Main reports.
                HR_PlayerHandler player = UnityEngine.Object.FindObjectOfType<HR_PlayerHandler>();
                player.distance = Number(w[1]);
                player.speed = Number(w[2]);
                player.nearMisses = int.Parse(w[3]);
                player.score = int.Parse(w[4]);
                break;
            case "key":
                // Case is ignored, so escape names KeyCode.Escape. The press reaches
                // Input.GetKeyDown only in the next frame a wait runs.
                Engine.Press(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "tap":
                Tap(w[1], w[2]);
                break;
            case "wait":
                float seconds = Number(w[1]);
                // Counts unscaled frame lengths: wait 0.25 runs three frames (t = 0, 0.1, 0.2) and
                // wait 0 runs none. With a time scale of 0 the frames still run, but game time
                // stands still.
                for (float t = 0; t < seconds && !Engine.quit; t += FrameLength) Engine.Frame(FrameLength);
                break;
            // Must come before the plain show case, which would otherwise catch every show.
            case "show" when w.Length > 1:
                ShowObject(w[1]);
                break;
            case "show":
                Console.WriteLine($"scene {Application.loadedLevel} {Engine.sceneName} (time scale {Time.timeScale}, volume {AudioListener.volume})");
                foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
                {
                    Text text = o.GetComponent<Text>();
                    Console.WriteLine(text && text.enabled ? $"  {o.name}: {text.text}" : "  " + o.name);
                }
                break;
            case "prefs":
                foreach (var saved in PlayerPrefs.All) Console.WriteLine($"  {saved.Key} = {saved.Value}");
                break;
            default:
                Console.WriteLine("commands: play N, save KEY VALUE, drive KM KMH CLOSECALLS SCORE, key escape, tap OBJECT METHOD, wait SECONDS, show [OBJECT], prefs");
                break;
        }
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>A button press: the public method of the script on the named active object that has it.</summary>
    static void Tap(string name, string method)
    {
        GameObject o = GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
        // The first component with a public parameterless method of that name wins, so of two such
        // scripts only the earlier added one is called.
        Component script = o.GetComponents().FirstOrDefault(c => c.GetType().GetMethod(method, Type.EmptyTypes) != null)
            ?? throw new ArgumentException($"no {method} on {name}");
        script.GetType().GetMethod(method, Type.EmptyTypes).Invoke(script, null);
    }

    static void ShowObject(string name)
    {
        // Unlike Tap, this also searches inactive objects and marks them as inactive.
        GameObject o = Engine.Objects.FirstOrDefault(x => x.name == name) ?? throw new ArgumentException("no object " + name);
        Console.WriteLine(o.name + (o.activeInHierarchy ? "" : " (inactive)"));
        foreach (Component script in o.GetComponents().Where(c => c is not Transform))
            foreach (FieldInfo field in script.GetType().GetFields())
                Console.WriteLine($"  {script.GetType().Name}.{field.Name} = {Describe(field.GetValue(script))}");
    }

    /// <summary>
    /// Case order matters. Engine objects come first, so a destroyed one reads none. Strings come
    /// before IEnumerable, so they are not split into characters. Lists are described element by
    /// element, e.g. the car's colors print as [Red, Blue, Black, White].
    /// </summary>
    static string Describe(object value) => value switch
    {
        UnityEngine.Object o => o ? o.name : "none",
        string s => s,
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]",
        null => "none",
        _ => value.ToString(),
    };
}
