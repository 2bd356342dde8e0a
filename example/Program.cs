// The start: loads the main menu as the engine loads build index 0, then takes the typed commands of
// README.md from standard input, one a line, and prints what the game did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Commands.Start();
        // Each line runs as one command until standard input ends. Game time passes only in the
        // frames that Start and the commands step.
        for (string line; (line = Console.ReadLine()) != null;) Commands.Run(line);
    }
}

public static class Commands
{
    public static void Start()
    {
        Application.identifier = Environment.GetEnvironmentVariable("BUNDLE_ID") ?? "com.carparking.game";
        // Registration must come first. Build index 0 is the first scene registered, MainMenu, so
        // LoadScene(0) depends on this order.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Step();
    }

    /// <summary>One frame of 0.02 s, and one more after a scene load, so that the new scene has started.</summary>
    public static void Step()
    {
        // If the second frame also ends in a scene load, no third frame follows, so that scene's
        // Start calls wait for the next Step.
        if (Engine.Frame()) Engine.Frame();
    }

    /// <summary>
    /// Searches every object, active or not, and returns the first with exactly this name, or null.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    public static void Run(string line)
    {
        // Only spaces separate words, and a run of spaces counts as one.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "prefs")
        {
            foreach (var pref in PlayerPrefs.values) Console.WriteLine($"{pref.Key} = {pref.Value}");
            return;
        }
        // The count of 0.02 s steps is rounded, so "wait 1" runs 50 Steps and a negative time runs
        // none. A Step that loads a scene runs two frames, so game time can run past what was
        // asked. A wait whose argument is not a number falls through to "unknown command".
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Step();
            return;
        }
        if (!new[] { "tap", "enter", "exit", "hit", "look" }.Contains(words[0]) || words.Length < 2)
        {
            Console.WriteLine("unknown command: " + line);
            return;
        }
        var target = Find(words[1]);
        // tap and look act on the named object alone. enter, exit and hit move the object named
        // third, or, with no third word, the object FindGameObjectWithTag gives for the player car
        // tag.
        var mover = words[0] == "tap" || words[0] == "look" ? target : words.Length < 3 ? GameObject.FindGameObjectWithTag("Car_23") : Find(words[2]);
        if (target == null || mover == null)
        {
            // When both objects are missing, only the target is reported.
            Console.WriteLine("no such object: " + (target == null ? words[1] : words.Length < 3 ? "player car" : words[2]));
            return;
        }
        var done = words[0] switch
        {
            "tap" => Tap(target, words.Skip(2).ToArray()),
            "enter" => Engine.Enter(target, mover),
            "exit" => Engine.Exit(target, mover),
            "hit" => Engine.Hit(target, mover),
            _ => Look(target),
        };
        // False comes from tapping an object that has no Button, or from the engine refusing an
        // inactive object or an exit with no recorded contact.
        if (!done) Console.WriteLine($"nothing happened: {line}");
        // Only handled commands step a frame; errors, prefs and wait all return before this.
        Step();
    }

    /// <summary>A button press: the named public method of a script on the object, or the object's own button.</summary>
    static bool Tap(GameObject target, string[] rest)
    {
        if (rest.Length == 0) return target.GetComponent<Button>()?.Tap() ?? false;
        foreach (var script in target.GetComponents<MonoBehaviour>())
        {
            // The method must be public and take one argument per remaining word. For example,
            // "tap Menu OnLevelSelect 3" converts "3" to int and calls OnLevelSelect(3).
            var method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == rest[0] && m.GetParameters().Length == rest.Length - 1);
            if (method == null) continue;
            var args = method.GetParameters().Select((p, i) => Convert.ChangeType(rest[i + 1], p.ParameterType, CultureInfo.InvariantCulture));
            try { method.Invoke(script, args.ToArray()); }
            catch (TargetInvocationException e) { Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}"); }
            return true;
        }
        Console.WriteLine($"{target.name} has no method {rest[0]}");
        // True here too, so Run does not add a "nothing happened" line under this message.
        return true;
    }

    static bool Look(GameObject o)
    {
        // "inactive parent" means the object's own flag is on but an ancestor is off.
        var seen = new List<string> { o.activeInHierarchy ? "active" : o.activeSelf ? "inactive parent" : "inactive" };
        var image = o.GetComponent<Image>();
        if (image != null) seen.Add($"fill {image.fillAmount:0.###}" + (image.sprite == null ? "" : $", sprite {image.sprite.texture.width}x{image.sprite.texture.height}"));
        var animator = o.GetComponent<Animator>();
        if (animator != null) seen.Add("bools " + string.Join(" ", animator.bools.Select(b => $"{b.Key}={b.Value}")));
        var animation = o.GetComponent<Animation>();
        if (animation != null) seen.Add("clip " + (animation.playing ?? "none"));
        var audio = o.GetComponent<AudioSource>();
        if (audio != null) seen.Add($"audio {(audio.enabled ? "on" : "off")}{(audio.isPlaying ? " playing" : "")}{(audio.lastOneShot == null ? "" : ", one shot " + audio.lastOneShot)}");
        var body = o.GetComponent<Rigidbody>();
        if (body != null) seen.Add(body.isKinematic ? "kinematic" : "not kinematic");
        seen.Add("at " + o.transform.position);
        Console.WriteLine($"{o.name}: {string.Join(", ", seen)}");
        // Only direct children are listed, each with its own flag rather than its state in the
        // hierarchy.
        if (o.transform.childCount > 0)
            Console.WriteLine("  children: " + string.Join(", ", Enumerable.Range(0, o.transform.childCount)
                .Select(i => o.transform.GetChild(i).gameObject).Select(c => c.name + (c.activeSelf ? " on" : " off"))));
        return true;
    }
}
