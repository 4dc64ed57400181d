// Drives the game as the host does: its scenes, its frame loop and its commands, with a test's own PlayerPrefs file.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // a new player (or, with keepSave, the same player again after a restart)
    public static void Start(string save, bool keepSave = false)
    {
        string path = Path.Combine(Path.GetTempPath(), "game-tests-" + save + ".json");
        // With keepSave the file stays, so this start acts as a restart of the same player.
        if (!keepSave && File.Exists(path))
        {
            File.Delete(path);
        }
        PlayerPrefs.path = path;
        // A fixed seed makes random draws repeat from run to run; the rob tests reseed for the
        // draws they need.
        UnityEngine.Random.InitState(1);
        Scenes.Start();
        // Three seconds of frames run before any command, so a test's timings count from after
        // start-up.
        Engine.Run(3f);
    }

    public static string Do(string commands)
    {
        StringWriter output = new StringWriter();
        foreach (string line in commands.Split('\n'))
        {
            Commands.Execute(line, output);
        }
        return output.ToString();
    }
}
