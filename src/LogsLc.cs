/*
 * Adds log lines to one shared static string and draws all of it as a full-screen label.
 */
using UnityEngine;


public class LogsLc : MonoBehaviour
{
    public static string logstr = string.Empty;

    static Rect rect = new Rect(0, 0, Screen.width, Screen.height);

    void OnGUI()
    {
        GUI.Label(rect, logstr);
    }

    public static void Log(string str)
    {
        logstr += str + "\r\n";
    }
}
