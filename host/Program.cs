using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine host's part. It registers the scenes, loads the Garage, then reads one
/// command a line from standard input and prints what each did (see Commands).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Garage");
        Console.WriteLine("scene Garage loaded; commands: click, down, up, set, tilt, drag, wait, show, quit");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Commands.Run(line));
        }
        if (!Engine.QuitRequested)
        {
            Application.Quit();
        }
    }
}
