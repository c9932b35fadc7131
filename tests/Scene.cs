using System;
using System.Globalization;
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
        Engine.Run(0.1f);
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

    // Launches at a middle power, then holds the torso still in the air, just drifting on, so that
    // the run goes on without moving away.
    public static GameManagerScript Fly(Action save = null)
    {
        GameManagerScript game = Load(save);
        Do("wait 0.9", "click shootButton", "wait 0.5");
        Rigidbody2D body = game.shotObject.rigidbody2D;
        body.isKinematic = true;
        body.velocity = new Vector2(0.5f, 0f);
        game.shotObject.transform.position = new Vector3(50f, 10f, 0f);
        Engine.Run(1f);
        return game;
    }

    // The tap command at the screen point over a point of the world.
    public static string TapAt(Vector3 world)
    {
        Camera camera = Camera.main;
        Vector3 c = camera.transform.position;
        float height = camera.orthographicSize * 2f, width = height * Screen.width / Screen.height;
        float x = ((world.x - c.x) / width + 0.5f) * Screen.width, y = ((world.y - c.y) / height + 0.5f) * Screen.height;
        return "tap " + x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture);
    }

    // Waits until the run has ended, a second at a time.
    public static void RunToEnd(GameManagerScript game)
    {
        for (int i = 0; i < 90 && !game.deathPanel.IsVisible; i++) Engine.Run(1f);
    }
}
