// Plain stand-in for the Unity engine services: time, input, application, prefs, debug, assets, audio, rendering, terrain, physics, attributes, Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine;

public static class Time
{
    public static float timeScale { get; set; } = 1f;
    public static float deltaTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float time { get; private set; }
    public static float realtimeSinceStartup { get; private set; }
    public static int frameCount { get; private set; }
    internal static void Advance(float step)
    {
        // Each advance overwrites fixedDeltaTime with the frame step, so a value set by game code
        // lasts only until the next frame; in Unity, fixedDeltaTime is a setting that the engine
        // does not change per frame.
        fixedDeltaTime = unscaledDeltaTime = step;
        deltaTime = step * timeScale;
        realtimeSinceStartup += step;
        time += deltaTime;
        frameCount++;
    }
    internal static void Clear()
    {
        timeScale = 1f;
        deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = frameCount = 0;
    }
}

public enum KeyCode { None = 0, Space = 32 }

// Device tilt is set by the host; no keyboard is attached, so axes read 0 and no key goes down or up.
public static class Input
{
    public static Vector3 acceleration { get; set; }
    public static float GetAxis(string axisName) => 0;
    public static bool GetKeyDown(KeyCode key) => false;
    public static bool GetKeyUp(KeyCode key) => false;
    internal static void Clear() => acceleration = Vector3.zero;
}

public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// This stub always reports LinuxPlayer, so code that branches on the platform takes the
    /// desktop Linux path; Unity reports the platform the player actually runs on.
    /// </summary>
    public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    public static bool isMobilePlatform => false;
    /// <summary>
    /// The empty body means no browser or handler is opened here, unlike Unity, which hands the URL
    /// to the system.
    /// </summary>
    public static void OpenURL(string url) { }
    public static string persistentDataPath
    {
        get
        {
            var d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (string.IsNullOrEmpty(d)) d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".racing-game-data");
            Directory.CreateDirectory(d);
            return d;
        }
    }
    public static void Quit()
    {
        Engine.QuitRequested = true;
        RaiseQuitting();
    }
    internal static void RaiseQuitting()
    {
        foreach (Action a in quitting?.GetInvocationList() ?? new Delegate[0])
        {
            try { a(); }
            catch (Exception e) { Engine.Report(e); }
        }
    }
}

public static class SleepTimeout
{
    public const int NeverSleep = -1, SystemSetting = -2;
}

public static class Screen
{
    /// <summary>
    /// Width and height are fixed at 1280 by 720, whereas Unity reports the current screen or
    /// window resolution.
    /// </summary>
    public static int width => 1280;
    public static int height => 720;
    public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
}

// Kept in unity_prefs.txt in persistentDataPath, one "type<TAB>key<TAB>value" a line; read on every Get, written on every Set.
public static class PlayerPrefs
{
    static string FilePath => Path.Combine(Application.persistentDataPath, "unity_prefs.txt");
    static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
    static string Unesc(string s) => Regex.Unescape(s);
    static Dictionary<string, (char, string)> Read()
    {
        var d = new Dictionary<string, (char, string)>();
        if (File.Exists(FilePath))
            foreach (var p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3 && p[0].Length == 1))
                d[Unesc(p[1])] = (p[0][0], Unesc(p[2]));
        return d;
    }
    static void Write(Dictionary<string, (char, string)> d)
    {
        File.WriteAllLines(FilePath + ".tmp", d.Select(kv => kv.Value.Item1 + "\t" + Esc(kv.Key) + "\t" + Esc(kv.Value.Item2)));
        File.Move(FilePath + ".tmp", FilePath, true);
    }
    static void Set(string key, char type, string value)
    {
        var d = Read();
        d[key] = (type, value);
        Write(d);
    }
    static string Get(string key, char type) => Read().TryGetValue(key, out var v) && v.Item1 == type ? v.Item2 : null;
    public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
    public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
    public static void SetString(string key, string value) => Set(key, 's', value ?? "");
    public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f') is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
    public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
    public static bool HasKey(string key) => Read().ContainsKey(key);
    public static void DeleteKey(string key)
    {
        var d = Read();
        if (d.Remove(key)) Write(d);
    }
    public static void DeleteAll() => Write(new Dictionary<string, (char, string)>());
    /// <summary>
    /// The body is empty because every Set call already writes the file; in Unity, Save is what
    /// flushes changed prefs to disk.
    /// </summary>
    public static void Save() { }
}

public static class Debug
{
    /// <summary>
    /// All four methods only print to standard error, without stack traces or the context object
    /// that Unity's log adds.
    /// </summary>
    public static void Log(object message) => Console.Error.WriteLine(message);
    public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
}

// Missing art and sound: every path gives a blank asset of the asked type, named after the path's last part (the same one each time).
public static class Resources
{
    static Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();
    public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
    public static Object Load(string path) => Load(path, typeof(GameObject));
    public static Object Load(string path, Type type)
    {
        if (cache.TryGetValue((type, path), out var o) && o) return o;
        var n = path.Substring(path.LastIndexOf('/') + 1);
        o = type == typeof(GameObject) || type == typeof(Object) ? Engine.CreateAsset(n) : (Object)Activator.CreateInstance(type, true);
        o.name = n;
        return cache[(type, path)] = o;
    }
    /// <summary>
    /// Returns an operation that is already complete and unloads nothing, whereas Unity frees
    /// unreferenced assets over the following frames.
    /// </summary>
    public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { progress = 1, isDone = true };
    internal static void Clear()
    {
        foreach (var o in cache.Values) o.destroyed = true;
        cache.Clear();
    }
}

[Flags]
public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject
    {
        var o = (T)Activator.CreateInstance(typeof(T), true);
        Engine.Send(o, "Awake");
        Engine.Send(o, "OnEnable");
        return o;
    }
}

public class AudioClip : Object
{
    public float length;
}

public class AudioSource : Behaviour
{
    float vol = 1f;
    internal bool playing;
    public AudioClip clip;
    public bool loop, mute, playOnAwake = true;
    public float pitch = 1f;
    public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
    /// <summary>
    /// Nothing clears the playing flag when a clip would end, so a non-looping source reports
    /// playing until Stop, Pause or deactivation; in Unity, isPlaying turns false once the clip
    /// finishes.
    /// </summary>
    public bool isPlaying => playing && isActiveAndEnabled;
    public void Play() => playing = isActiveAndEnabled;
    public void Stop() => playing = false;
    public void Pause() => playing = false;
    /// <summary>
    /// The empty body means no sound is played and the arguments are ignored, unlike Unity, which
    /// plays the clip once on top of the source.
    /// </summary>
    public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
}

public class Material : Object
{
    Dictionary<string, object> props = new Dictionary<string, object> { { "_Color", Color.white } };
    public Vector2 mainTextureOffset;
    public Material() { }
    public Material(Material source)
    {
        props = new Dictionary<string, object>(source.props);
        mainTextureOffset = source.mainTextureOffset;
        name = source.name;
    }
    internal override Object CloneAsset() => new Material(this) { name = name + "(Clone)" };
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public Texture mainTexture { get => props.GetValueOrDefault("_MainTex") as Texture; set => props["_MainTex"] = value; }
    public void SetColor(string name, Color value) => props[name] = value;
    public Color GetColor(string name) => props.GetValueOrDefault(name) is Color c ? c : default;
    public void SetFloat(string name, float value) => props[name] = value;
    public float GetFloat(string name) => props.GetValueOrDefault(name) is float f ? f : 0f;
}

public class Texture : Object
{
    public virtual int width { get; set; }
    public virtual int height { get; set; }
}

// Holds a pixel array; LoadImage reads only a PNG's size from its IHDR chunk and leaves the pixels blank.
public class Texture2D : Texture
{
    int w, h;
    Color[] px;
    public Texture2D(int width, int height) => Resize(width, height);
    public override int width { get => w; set { } }
    public override int height { get => h; set { } }
    internal override Object CloneAsset()
    {
        var t = (Texture2D)base.CloneAsset();
        t.px = (Color[])px.Clone();
        return t;
    }
    public bool LoadImage(byte[] data)
    {
        byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
        if (data == null || data.Length < 24 || !sig.SequenceEqual(data.Take(8)) || Encoding.ASCII.GetString(data, 12, 4) != "IHDR") return false;
        int BE(int o) => data[o] << 24 | data[o + 1] << 16 | data[o + 2] << 8 | data[o + 3];
        return Resize(BE(16), BE(20));
    }
    public Color[] GetPixels() => (Color[])px.Clone();
    public void SetPixels(Color[] colors)
    {
        if (colors == null || colors.Length < px.Length) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data available in the source array.");
        Array.Copy(colors, px, px.Length);
    }
    public Color GetPixel(int x, int y) => px.Length == 0 ? Color.clear : px[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)];
    public void SetPixel(int x, int y, Color color)
    {
        if (x >= 0 && y >= 0 && x < w && y < h) px[y * w + x] = color;
    }
    public bool Resize(int width, int height)
    {
        (w, h, px) = (width, height, new Color[width * height]);
        return true;
    }
    /// <summary>
    /// The empty body means nothing is uploaded, since pixels live only in the array here; Unity
    /// needs Apply to send changed pixels to the GPU.
    /// </summary>
    public void Apply() { }
}

public class Sprite : Object
{
    public Texture2D texture;
}

public class Camera : Behaviour
{
    public float fieldOfView = 60f;
    /// <summary>
    /// This falls back to any live camera when none is tagged MainCamera, whereas Unity returns
    /// null unless an enabled camera carries that tag.
    /// </summary>
    public static Camera main => Engine.Live<Camera>().OrderBy(c => c.CompareTag("MainCamera") ? 0 : 1).FirstOrDefault();
}

public class ReflectionProbe : Behaviour
{
    public int renderCount;
    public int RenderProbe() => ++renderCount;
}

// The alphamap is a stored float[y, x, layer] grid of alphamapResolution squared cells.
public class TerrainData : Object
{
    int res = 512, layers;
    float[,,] map;
    public Vector3 size = new Vector3(1000, 600, 1000);
    public int alphamapWidth => res;
    public int alphamapHeight => res;
    public int alphamapResolution { get => res; set { res = value; map = null; } }
    public int alphamapLayers { get => layers; set { layers = value; map = null; } }
    public float[,,] GetAlphamaps(int x, int y, int width, int height) => Copy(new float[height, width, layers], x, y, false);
    public void SetAlphamaps(int x, int y, float[,,] map) => Copy(map, x, y, true);
    float[,,] Copy(float[,,] a, int x, int y, bool set)
    {
        int h = a.GetLength(0), w = a.GetLength(1), n = Math.Min(layers, a.GetLength(2));
        if (x < 0 || y < 0 || x + w > res || y + h > res) throw new ArgumentException("Trying to access out-of-bounds terrain alphamap information.");
        map ??= new float[res, res, layers];
        for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) for (int l = 0; l < n; l++)
            if (set) map[y + j, x + i, l] = a[j, i, l]; else a[j, i, l] = map[y + j, x + i, l];
        return a;
    }
}

public class Terrain : Behaviour
{
    public TerrainData terrainData;
    public static Terrain activeTerrain => Engine.Live<Terrain>().LastOrDefault();
}

public class GUIText : Behaviour
{
    public string text = "";
    public Vector2 pixelOffset;
}

public static class GUI
{
    public static string lastLabel;
    /// <summary>
    /// Nothing is drawn here, and only the text of the latest call is kept for inspection; Unity
    /// draws the label in the current OnGUI pass.
    /// </summary>
    public static void Label(Rect position, string text) => lastLabel = text;
}

public class Canvas : Behaviour { }

public class Rigidbody : Component
{
    public bool isKinematic, useGravity = true;
    public float mass = 1f;
    public Vector3 velocity;
    public Vector3 position { get => transform.position; set => transform.position = value; }
}

// A box: center + the object's position, size; triggers are checked against Rigidbody positions each fixed step.
public class Collider : Component
{
    public bool enabled = true, isTrigger;
    public Vector3 center, size = Vector3.one;
}

public class BoxCollider : Collider { }

/// <summary>
/// The editor attributes here drop their arguments, which Unity keeps for display in the Inspector.
/// </summary>
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8f) { } }
public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines = 3, int maxLines = 3) { } }
public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
public class HideInInspector : Attribute { }
public class SerializeField : Attribute { }
public class ExecuteInEditMode : Attribute { }
public class DisallowMultipleComponent : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
    public Type m_Type0, m_Type1, m_Type2;
    public RequireComponent(Type t0, Type t1 = null, Type t2 = null) => (m_Type0, m_Type1, m_Type2) = (t0, t1, t2);
}

// This is not an Android device: constructing a Java object throws, as it does off-device.
public class AndroidJavaObject : IDisposable
{
    internal AndroidJavaObject(bool cls) => throw new Exception((cls ? "AndroidJavaClass" : "AndroidJavaObject") + ": not an Android device");
    public AndroidJavaObject(string className, params object[] args) : this(false) { }
    public void Call(string methodName, params object[] args) { }
    public T Call<T>(string methodName, params object[] args) => default;
    public void CallStatic(string methodName, params object[] args) { }
    public T CallStatic<T>(string methodName, params object[] args) => default;
    public T Get<T>(string fieldName) => default;
    public T GetStatic<T>(string fieldName) => default;
    public void Dispose() { }
}

public class AndroidJavaClass : AndroidJavaObject
{
    public AndroidJavaClass(string className) : base(true) { }
}
