/*
 * Runs the game as a command-driven harness: Main loads the scene and passes each line of standard
 * input to Execute, which turns it into engine time, a touch, a GUI click or drag, a direct method
 * call, or a printed report. Execute picks a command by its word together with its argument count,
 * so a command given the wrong number of arguments falls through to the unknown-command message.
 * Bad input comes out as an ArgumentException, printed by Execute to its writer, while other
 * exceptions reach the loop in Main. Find and Show query the live scene through FindObjectsOfType
 * on each call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game: loads GameScene, then reads one command a line from standard input until it ends.
/// </summary>
public static class Program
{
    public const string Help = "commands: wait SECONDS | tap X Y | hold X Y | release | click CONTROL | drag FROM TO | call COMPONENT METHOD | show";

    public static void Main()
    {
        GameScene.Load();
        Console.WriteLine("GameScene loaded; " + Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // As in the engine, a script's exception is reported and the game goes on.
            try
            {
                Execute(line, Console.Out);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            }
        }
    }

    // A control is named by its object's name or by its text, with spaces written as _; a path
    // such as Fireball/unlockButton looks for the second name inside the first.
    public static void Execute(string line, TextWriter output)
    {
        // A null separator splits on any run of whitespace, so blank lines and lines starting with
        // # do nothing.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        float x, y;
        try
        {
            // "tap 400 240" becomes "tap/2"; a known word with another argument count matches no
            // case.
            switch (words[0] + "/" + (words.Length - 1))
            {
                case "wait/1":
                    Engine.Run(Number(words[1]));
                    return;
                case "tap/2":
                case "hold/2":
                    x = Number(words[1]);
                    y = Number(words[2]);
                    Engine.TouchDown(new Vector2(x, y));
                    dfControl hit = UnityEngine.Object.FindObjectsOfType<dfGUIManager>()[0].HitTest(new Vector2(x, y));
                    if (hit != null) dfGUIManager.Click(hit, new Vector2(x, y));
                    Engine.Frame();
                    // A tap is a hold followed by the release command, so it runs two frames, one
                    // pressed and one released.
                    if (words[0] == "tap") Execute("release", output);
                    return;
                case "release/0":
                    Engine.TouchUp();
                    Engine.Frame();
                    return;
                case "click/1":
                    dfControl control = Find(words[1]);
                    if (control.IsShown) dfGUIManager.Click(control, control.ScreenRect.center);
                    else output.WriteLine(words[1] + " is not on the screen");
                    return;
                case "drag/2":
                    dfGUIManager.Drag(Find(words[1]), Find(words[2]));
                    return;
                case "call/2":
                    Component target = UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.GetType().Name == words[1]);
                    if (target == null) throw new ArgumentException("no component " + words[1] + " in the scene");
                    // Type.EmptyTypes only matches a public method with no parameters;
                    // DoNotWrapExceptions lets the method's own exception reach Main with its real
                    // type instead of TargetInvocationException.
                    MethodInfo method = target.GetType().GetMethod(words[2], Type.EmptyTypes);
                    if (method == null) throw new ArgumentException(words[1] + " has no public method " + words[2]);
                    method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                case "show/0":
                    Show(output);
                    return;
            }
            output.WriteLine("unknown command: " + line.Trim() + " (" + Help + ")");
        }
        catch (ArgumentException e)
        {
            output.WriteLine(e.Message);
        }
    }

    static float Number(string word)
    {
        float value;
        // The invariant culture makes "0.5" parse on any system locale; "0,5" is rejected.
        if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) throw new ArgumentException("not a number: " + word);
        return value;
    }

    static dfControl Find(string path)
    {
        dfControl[] all = UnityEngine.Object.FindObjectsOfType<dfControl>();
        dfControl[] found = null;
        // Each part of the path narrows the search: for Fireball/unlockButton, the second pass
        // keeps only unlockButton controls that have a Fireball control anywhere above them.
        foreach (string part in path.Split('/'))
        {
            dfControl[] outer = found;
            found = all.Where(c => Named(c, part) && (outer == null || outer.Any(p => Within(c.transform, p.transform)))).ToArray();
        }
        // A control on the screen is preferred over a hidden one with the same name.
        dfControl control = found.OrderBy(c => c.IsShown ? 0 : 1).FirstOrDefault();
        if (control == null) throw new ArgumentException("no control " + path);
        return control;
    }

    static bool Named(dfControl c, string name)
    {
        // Runs of whitespace in the text become one underscore, so "Play again" matches Play_again
        // and "+500 gold" matches +500_gold.
        return c.name == name || string.Join("_", Text(c).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)) == name;
    }

    static bool Within(Transform child, Transform parent)
    {
        // The search starts from the parent, so a control never counts as being inside itself.
        for (Transform t = child.parent; t != null; t = t.parent)
        {
            if (t == parent) return true;
        }
        return false;
    }

    static string Text(dfControl c)
    {
        if (c is dfLabel) return ((dfLabel)c).Text;
        if (c is dfButton) return ((dfButton)c).Text;
        if (c is dfSlider) return ((dfSlider)c).Value.ToString("F2", CultureInfo.InvariantCulture);
        if (c is dfCheckbox) return ((dfCheckbox)c).IsChecked ? "on" : "off";
        return "";
    }

    // What the screen shows: the game's state, then each control on the screen with its text.
    public static void Show(TextWriter output)
    {
        GameManagerScript game = UnityEngine.Object.FindObjectsOfType<GameManagerScript>().FirstOrDefault();
        PlayerScript player = UnityEngine.Object.FindObjectsOfType<PlayerScript>().FirstOrDefault();
        output.WriteLine(string.Format(CultureInfo.InvariantCulture, "time {0:F2}, time scale {1}, camera at {2}", Time.time, Time.timeScale, Camera.main.transform.position));
        if (game != null && player != null)
        {
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "player at {0}, velocity {1}, health {2}, mana {3}, kills {4}, power {5:F0}, skin {6}, bullets flying {7}",
                game.shotObject.transform.position, game.shotObject.rigidbody2D.velocity, player.health, player.mana, player.kills, game.powerValue,
                game.shotObject.GetComponent<SpriteRenderer>().sprite, UnityEngine.Object.FindObjectsOfType<BulletScript>().Length));
        }
        foreach (dfControl c in UnityEngine.Object.FindObjectsOfType<dfControl>())
        {
            if (!c.IsShown) continue;
            // Line breaks are flattened so each control prints on one line; panels print their
            // name only, and controls whose text is empty are left out.
            string text = Text(c).Replace("\n", " ");
            if (c is dfPanel) output.WriteLine("panel " + c.name);
            else if (text != "") output.WriteLine(c.name + ": " + text);
        }
        string[] effects = UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Where(p => p.isPlaying).Select(p => p.name).ToArray();
        if (effects.Length > 0) output.WriteLine("effects playing: " + string.Join(", ", effects));
    }
}
