using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, in this process, and drives it with the host's commands.
/// </summary>
public static class Play
{
    /// <summary>
    /// A first launch: a fresh data folder, the Garage loaded and a second of frames run.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "racing-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Launch();
    }

    /// <summary>
    /// Quits and launches again on the same data folder; statics a new process would not keep are
    /// set back.
    /// </summary>
    public static void Restart()
    {
        Engine.Reset();
        GameMgr.bp = BackPanel.Normal;
        Launch();
    }

    static void Launch()
    {
        Engine.LastException = null;
        Scenes.Register();
        SceneManager.LoadScene("Garage");
        Commands.Wait(1);
    }

    /// <summary>
    /// Runs each command line and returns the last one's output.
    /// </summary>
    public static string Do(params string[] lines)
    {
        string output = "";
        foreach (string line in lines)
        {
            output = Commands.Run(line);
        }
        return output;
    }

    public static string Text(string name)
    {
        GameObject go = Commands.Find(name);
        return go == null ? null : go.GetComponent<Text>().text;
    }

    public static bool Shown(string name)
    {
        return Commands.Find(name) != null;
    }
}
