/*
 * Turns one typed line into an action on the running scene and a short reply. Run splits the line
 * into a command word, a target name and an optional number; pointer commands and set find their
 * target through Target, which searches Engine.SceneObjects with Find and refuses objects whose
 * Graphic ignores raycasts. wait advances the engine by Engine.Frame in steps of Step. No state is
 * kept between calls.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's typed commands: click, down, up, set, tilt, drag, wait, show, quit. Run returns what
/// the command did, as the start prints it.
/// </summary>
public static class Commands
{
    /// <summary>
    /// One simulated frame, 1/60 s.
    /// </summary>
    public const float Step = 1f / 60f;

    public static string Run(string line)
    {
        // Runs of spaces separate words; a blank line gives an empty reply.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        // Missing words become "" and 0. The third word is parsed with the invariant culture, so
        // "0.5" works in any locale; text that is no number makes float.Parse throw before any
        // command runs.
        string arg = words.Length > 1 ? words[1] : "";
        float number = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0;
        switch (words[0])
        {
            case "click":
                // Down, up, then click on one event object, the order a real tap sends.
                return Pointer(arg, "clicked", (go, data) =>
                {
                    ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
                    ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
                    ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
                });
            case "down":
                return Pointer(arg, "pressed", (go, data) => ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler));
            case "up":
                return Pointer(arg, "released", (go, data) => ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler));
            case "drag":
                // Presses first, then drags by a horizontal delta only: "drag musicSlider 40"
                // sends (40, 0). No pointer-up follows.
                return Pointer(arg, "dragged", (go, data) =>
                {
                    ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
                    data.delta = new Vector2(number, 0);
                    ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
                });
            case "set":
                return Set(arg, number);
            case "tilt":
                // For tilt and wait a missing argument is "", which float.Parse rejects with an
                // exception.
                Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0);
                return "tilt " + arg;
            case "wait":
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return "waited " + arg + " s";
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return "bye";
            default:
                return "unknown command: " + words[0];
        }
    }

    public static void Wait(float seconds)
    {
        // Frames = seconds / Step, rounded: 0.5 s gives 30 frames, 0.01 s gives 1, 0.005 s gives
        // 0. A quit request ends the wait early.
        for (int i = 0; i < Mathf.RoundToInt(seconds / Step) && !Engine.QuitRequested; i++)
        {
            Engine.Frame(Step);
        }
    }

    /// <summary>
    /// The active object of that name; "parent/name" picks one below an object named parent. When
    /// several match, the last (the one drawn on top) wins.
    /// </summary>
    public static GameObject Find(string path)
    {
        // Only the first and last parts count: "a/b/c" matches an object named c with an ancestor
        // named a at any depth.
        string[] parts = path.Split('/');
        string name = parts[parts.Length - 1];
        return Engine.SceneObjects().LastOrDefault(go => go.activeInHierarchy && go.name == name
            && (parts.Length == 1 || HasAncestor(go.transform, parts[0])));
    }

    static bool HasAncestor(Transform t, string name)
    {
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            if (p.name == name)
            {
                return true;
            }
        }
        return false;
    }

    static GameObject Target(string name, out string error)
    {
        GameObject go = Find(name);
        error = go == null ? "no active object named " + name : null;
        Graphic graphic = go == null ? null : go.GetComponent<Graphic>();
        // Objects without a Graphic pass; a Graphic with raycastTarget off turns the result into
        // null with its own message.
        if (graphic != null && !graphic.raycastTarget)
        {
            error = name + " takes no input now";
            go = null;
        }
        return go;
    }

    /// <summary>
    /// Sends pointer events to the named object, as a touch on it would; nothing reaches an object
    /// whose Graphic has raycastTarget off.
    /// </summary>
    static string Pointer(string name, string done, Action<GameObject, PointerEventData> send)
    {
        GameObject go = Target(name, out string error);
        if (go == null)
        {
            return error;
        }
        // The event has no EventSystem and its position is the object's own world position.
        send(go, new PointerEventData(null) { position = go.transform.position });
        return done + " " + name;
    }

    static string Set(string name, float value)
    {
        GameObject go = Target(name, out string error);
        if (go == null)
        {
            return error;
        }
        Dropdown dropdown = go.GetComponent<Dropdown>();
        Slider slider = go.GetComponent<Slider>();
        // Dropdown before slider; the float is truncated, so "set dropCamera 1.9" picks option 1
        // while the reply still says 1.9.
        if (dropdown != null && dropdown.interactable)
        {
            dropdown.value = (int)value;
        }
        else if (slider != null && slider.interactable)
        {
            slider.value = value;
        }
        else
        {
            return name + " is not a dropdown or slider that takes input";
        }
        return "set " + name + " to " + value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The active scene's name, every active Text or GUIText as "name: text", then the buttons that
    /// take input.
    /// </summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder("scene: " + SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.SceneObjects().Where(o => o.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            GUIText guiText = go.GetComponent<GUIText>();
            // An enabled Text wins over a GUIText; objects with neither enabled add no line.
            string shown = text != null && text.enabled ? text.text : guiText != null && guiText.enabled ? guiText.text : null;
            if (shown != null)
            {
                sb.Append('\n').Append(go.name).Append(": ").Append(shown);
            }
        }
        // Any Selectable is listed, sliders and dropdowns too; one without a target graphic counts
        // as taking input.
        string[] buttons = Engine.SceneObjects().Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<Selectable>())
            .Where(s => s != null && s.enabled && s.interactable && (s.targetGraphic == null || s.targetGraphic.raycastTarget))
            .Select(s => s.name).ToArray();
        sb.Append("\nbuttons: ").Append(string.Join(" ", buttons));
        return sb.ToString();
    }
}
