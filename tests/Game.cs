using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scene the start program builds, set up as at the start, driven by its commands.
public class Game : IDisposable
{
    /// <summary>
    /// Kept so Dispose can point the console back; otherwise later tests would write into this
    /// game's buffer.
    /// </summary>
    readonly TextWriter Original = Console.Out;
    public readonly StringWriter Output = new StringWriter();

    public Game()
    {
        // The console is redirected before the scene is built so messages printed while building
        // reach Printed too. Console.Out and the scene are shared by the whole process, which is
        // why tests run one at a time.
        Console.SetOut(Output);
        Scene.Build();
        Commands.Frames(3);
    }

    public void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    public static GameObject Find(string name)
    {
        return Scene.Find(name);
    }

    public static T Get<T>(string name) where T : Component
    {
        return Scene.Find(name).GetComponent<T>();
    }

    public static PlayerControl2d Player
    {
        get { return Get<PlayerControl2d>("Player"); }
    }

    public static MainSceneManager World
    {
        get { return Get<MainSceneManager>("MainSceneManager"); }
    }

    public static string Text(string name)
    {
        return Get<UnityEngine.UI.Text>(name).text;
    }

    // Flies down from orbit and stands on the surface.
    public void Land()
    {
        Run("axis Vertical -1", "run 10", "axis Vertical 0");
    }

    // Flies out to the galaxy map and picks a planet there.
    public void TravelTo(string planet)
    {
        Run("axis Vertical 1", "run 60", "axis Vertical 0", "hover " + planet, "click 0", "hover");
    }

    public bool Printed(string text)
    {
        // Searches everything printed since construction, so a check for absence covers the whole
        // test so far.
        return Output.ToString().Contains(text);
    }

    public void Dispose()
    {
        Console.SetOut(Original);
    }
}
