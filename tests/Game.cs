using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with the example's scenes, and drives the game with the
/// example's commands, as a player would.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    protected static GameObject Find(string path) { return Host.Find(path); }
    protected static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    /// <summary>Whether a line written since the test began contains the text.</summary>
    protected static bool Wrote(string text) { return Engine.Output.Any(line => line.Contains(text)); }
}
