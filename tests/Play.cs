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
    /// Quits and launches again on the same data folder.
    /// </summary>
    public static void Restart()
    {
        Engine.Reset();
        Launch();
    }

    /// <summary>
    /// Loads the Garage as a new process would: the screen to go back to is set back first.
    /// </summary>
    static void Launch()
    {
        GameMgr.bp = BackPanel.Normal;
        Engine.LastException = null;
        Scenes.Register();
        SceneManager.LoadScene("Garage");
        Commands.Wait(1);
    }

    /// <summary>
    /// A launch after the tutorial: the menu's start button opens the garage.
    /// </summary>
    public static void Garage()
    {
        Start();
        PlayerManager.Instance.GuideEd = true;
        Do("click btnStart", "wait 0.5");
    }

    /// <summary>
    /// From the garage: the track is opened and chosen, its tier's list shown and Play pressed, as
    /// a player would; returns once the race has started (the countdown is over).
    /// </summary>
    public static void Race(int mapId)
    {
        Map map = MapManager.Instance.mapList[mapId];
        map.Locked = false;
        MapManager.Instance.currentMap = map;
        string[] tiers = { "btnAmateur", "btnUrban", "btnClub", "btnProfessional", "btnClassic" };
        Do("click btnNext", "wait 0.5", "click " + tiers[GameData.maptier[mapId]], "wait 0.5", "click btnPlay");
        if (Shown("imgShowAdGetNos"))
        {
            Do("click btnCancel");
        }
        Until(() => GameMgr.Instance.gameControll != null && GameMgr.Instance.gameControll.start, 20);
    }

    /// <summary>
    /// Runs frames until the condition holds; fails after the given seconds of frames.
    /// </summary>
    public static void Until(Func<bool> done, float seconds)
    {
        for (int i = 0; !done(); i++)
        {
            Assert.True(i < seconds / Commands.Step, "timed out");
            Engine.Frame(Commands.Step);
        }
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
