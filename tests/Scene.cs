using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Loads GameScene as the example does and drives it with the example's commands.
static class Scene
{
    public static GameManagerScript Load(Action save = null)
    {
        PlayerPrefs.DeleteAll();
        if (save != null) save();
        Time.timeScale = 1f;
        UnityEngine.Random.seed = 7;
        GameScene.Load();
        Engine.Frame();
        return Get<GameManagerScript>();
    }

    public static T Get<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
    }

    // Runs the commands and returns what they printed, the game's log included.
    public static string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string command in commands) Program.Execute(command, output);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static T Control<T>(string name) where T : dfControl
    {
        return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    public static bool Shown(string name)
    {
        return Control<dfControl>(name).IsShown;
    }

    // Waits until the run has ended, a second at a time.
    public static void RunToEnd(GameManagerScript game)
    {
        for (int i = 0; i < 90 && !game.deathPanel.IsVisible; i++) Engine.Run(1f);
    }
}
