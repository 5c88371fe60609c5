// Plain stand-in for the Unity engine services: time, input, application, prefs, debug, assets, audio, rendering, terrain, physics, attributes, Android bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static float levelLoad;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedTime => time;
        public static float timeSinceLevelLoad => time - levelLoad;
        public static float realtimeSinceStartup { get; private set; }
        public static float smoothDeltaTime => deltaTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; private set; }
        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            fixedDeltaTime = step;
            realtimeSinceStartup += step;
            unscaledTime += step;
            time += deltaTime;
            frameCount++;
        }
        internal static void Clear()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = levelLoad = 0;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, RightShift = 303, LeftShift, RightControl, LeftControl,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static Touch GetTouch(int index) => touches[index];
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static void PressKey(KeyCode key) { nextDown.Add(key); held.Add(key); }
        public static void ReleaseKey(KeyCode key) { nextUp.Add(key); held.Remove(key); }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        internal static void BeginFrame()
        {
            down = nextDown; up = nextUp;
            nextDown = new HashSet<KeyCode>(); nextUp = new HashSet<KeyCode>();
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear()
        {
            axes.Clear(); held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear();
            acceleration = mousePosition = Vector3.zero;
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static event Action quitting;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform => false;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isFocused => true;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string version => "1.0";
        public static string productName => "Game";
        public static string identifier => "com.game.racing";
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static NetworkReachability internetReachability => NetworkReachability.NotReachable;
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        public static string temporaryCachePath => Path.GetTempPath();
        public static string lastOpenedURL;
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
        public static void OpenURL(string url) { lastOpenedURL = url; }
        public static void Quit() { Engine.QuitRequested = true; RaiseQuitting(); }
        public static void Quit(int exitCode) => Quit();
        internal static void RaiseQuitting()
        {
            if (quitting == null) return;
            foreach (Action a in quitting.GetInvocationList())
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
        public static int width => 1280;
        public static int height => 720;
        public static float dpi => 96f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; }
    }

    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "unity_prefs.txt");
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }
        static Dictionary<string, KeyValuePair<char, string>> Read()
        {
            var d = new Dictionary<string, KeyValuePair<char, string>>();
            var f = FilePath;
            if (!File.Exists(f)) return d;
            foreach (var line in File.ReadAllLines(f))
            {
                var p = line.Split('\t');
                if (p.Length == 3 && p[0].Length == 1) d[Unesc(p[1])] = new KeyValuePair<char, string>(p[0][0], Unesc(p[2]));
            }
            return d;
        }
        static void Write(Dictionary<string, KeyValuePair<char, string>> d)
        {
            var f = FilePath;
            File.WriteAllLines(f + ".tmp", d.Select(kv => kv.Value.Key + "\t" + Esc(kv.Key) + "\t" + Esc(kv.Value.Value)));
            File.Move(f + ".tmp", f, true);
        }
        static void Set(string key, char type, string value)
        {
            var d = Read();
            d[key] = new KeyValuePair<char, string>(type, value);
            Write(d);
        }
        static string Get(string key, char type) => Read().TryGetValue(key, out var v) && v.Key == type ? v.Value : null;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key, int defaultValue = 0) { var s = Get(key, 'i'); return s == null ? defaultValue : int.Parse(s, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f) { var s = Get(key, 'f'); return s == null ? defaultValue : float.Parse(s, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static void DeleteKey(string key) { var d = Read(); if (d.Remove(key)) Write(d); }
        public static void DeleteAll() => Write(new Dictionary<string, KeyValuePair<char, string>>());
        public static void Save() { }
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
    }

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
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
        public static void UnloadAsset(Object assetToUnload) { }
        internal static void Clear()
        {
            foreach (var o in cache.Values) o.destroyed = true;
            cache.Clear();
        }
    }

    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            Engine.Send(o, "Awake");
            Engine.Send(o, "OnEnable");
            return o;
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public int samples, channels = 1, frequency = 44100;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        float vol = 1f;
        bool playing;
        public AudioClip clip, lastOneShot;
        public int oneShotCount;
        public bool loop, mute, playOnAwake = true, ignoreListenerPause;
        public float pitch = 1f, time, spatialBlend, minDistance = 1f, maxDistance = 500f;
        public int priority = 128;
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
        public bool isPlaying => playing && isActiveAndEnabled;
        public void Play() { if (isActiveAndEnabled) playing = true; else Debug.LogWarning("Can not play a disabled audio source"); }
        public void PlayDelayed(float delay) => Play();
        public void Stop() { playing = false; time = 0; }
        public void Pause() { playing = false; }
        public void UnPause() { if (clip != null && isActiveAndEnabled) playing = true; }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            lastOneShot = clip;
            oneShotCount++;
        }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
        internal override void EngineEnable() { if (playOnAwake && clip != null) playing = true; }
        internal override void EngineDisable() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public int renderQueue = -1;
        public Material() { props["_Color"] = Color.white; }
        public Material(Shader shader) : this() { this.shader = shader; }
        public Material(Material source)
        {
            props = new Dictionary<string, object>(source.props);
            shader = source.shader;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            renderQueue = source.renderQueue;
            name = source.name;
        }
        internal override Object CloneAsset() => new Material(this) { name = name + "(Clone)" };
        T Get<T>(string n) => props.TryGetValue(n, out var v) && v is T t ? t : default(T);
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public bool HasProperty(string name) => props.ContainsKey(name);
        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) => Get<Color>(name);
        public void SetFloat(string name, float value) { props[name] = value; }
        public float GetFloat(string name) => Get<float>(name);
        public void SetInt(string name, int value) { props[name] = (float)value; }
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetVector(string name, Vector4 value) { props[name] = value; }
        public Vector4 GetVector(string name) => Get<Vector4>(name);
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public Texture GetTexture(string name) => Get<Texture>(name);
        public void SetTextureOffset(string name, Vector2 value) { if (name == "_MainTex") mainTextureOffset = value; else props[name + "_ST"] = value; }
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        int w, h;
        Color[] px;
        public TextureFormat format = TextureFormat.RGBA32;
        public Texture2D(int width, int height) { w = width; h = height; px = new Color[w * h]; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { format = textureFormat; }
        public override int width { get => w; set { } }
        public override int height { get => h; set { } }
        internal override Object CloneAsset() { var t = (Texture2D)base.CloneAsset(); t.px = (Color[])px.Clone(); return t; }
        public bool LoadImage(byte[] data)
        {
            byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data == null || data.Length < 24 || !sig.SequenceEqual(data.Take(8)) || Encoding.ASCII.GetString(data, 12, 4) != "IHDR") return false;
            int BE(int o) => data[o] << 24 | data[o + 1] << 16 | data[o + 2] << 8 | data[o + 3];
            w = BE(16);
            h = BE(20);
            px = new Color[w * h];
            return true;
        }
        public Color[] GetPixels() => (Color[])px.Clone();
        public Color32[] GetPixels32() => px.Select(c => (Color32)c).ToArray();
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length < px.Length) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data available in the source array.");
            Array.Copy(colors, px, px.Length);
        }
        public Color GetPixel(int x, int y) => w == 0 || h == 0 ? Color.clear : px[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)];
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) px[y * w + x] = color; }
        public Color GetPixelBilinear(float u, float v)
        {
            if (w == 0 || h == 0) return Color.clear;
            float fx = u * w - 0.5f, fy = v * h - 0.5f;
            int x0 = Mathf.FloorToInt(fx), y0 = Mathf.FloorToInt(fy);
            float tx = fx - x0, ty = fy - y0;
            return Color.Lerp(Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx), Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx), ty);
        }
        public bool Resize(int width, int height) { w = width; h = height; px = new Color[w * h]; return true; }
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; return Resize(width, height); }
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit = 100f;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, aspect = 16f / 9f;
        public bool orthographic;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int renderCount;
        public static Camera main
        {
            get
            {
                var l = Engine.Live<Camera>();
                return l.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? l.FirstOrDefault();
            }
        }
        public static Camera[] allCameras => Engine.Live<Camera>().ToArray();
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public void Render() { renderCount++; }
    }

    public class ReflectionProbe : Behaviour
    {
        public int renderCount;
        public Vector3 size = new Vector3(10, 10, 10);
        public float intensity = 1f;
        public int RenderProbe(RenderTexture targetTexture = null) => ++renderCount;
    }

    public class RenderTexture : Texture { }

    public class TerrainData : Object
    {
        int res = 512, layers;
        float[,,] map;
        public Vector3 size = new Vector3(1000, 600, 1000);
        public int heightmapResolution = 513;
        public int alphamapWidth => res;
        public int alphamapHeight => res;
        public int alphamapResolution { get => res; set { res = value; map = null; } }
        public int alphamapLayers { get => layers; set { layers = value; map = null; } }
        float[,,] Map => map ?? (map = new float[res, res, layers]);
        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            if (x < 0 || y < 0 || width < 0 || height < 0 || x + width > res || y + height > res) throw new ArgumentException("Trying to access out-of-bounds terrain alphamap information.");
            var r = new float[height, width, layers];
            for (int j = 0; j < height; j++) for (int i = 0; i < width; i++) for (int l = 0; l < layers; l++) r[j, i, l] = Map[y + j, x + i, l];
            return r;
        }
        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            int h = map.GetLength(0), w = map.GetLength(1), n = Math.Min(layers, map.GetLength(2));
            if (x < 0 || y < 0 || x + w > res || y + h > res) throw new ArgumentException("Trying to access out-of-bounds terrain alphamap information.");
            for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) for (int l = 0; l < n; l++) Map[y + j, x + i, l] = map[j, i, l];
        }
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
        public static Terrain activeTerrain => Engine.Live<Terrain>().LastOrDefault();
        public static Terrain[] activeTerrains => Engine.Live<Terrain>().ToArray();
        public float SampleHeight(Vector3 worldPosition) => 0f;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Vector2 pixelOffset;
        public Color color = Color.white;
        public int fontSize;
        public Font font;
    }

    public static class GUI
    {
        public static string lastLabel;
        public static Color color = Color.white;
        public static void Label(Rect position, string text) { lastLabel = text; }
        public static bool Button(Rect position, string text) => false;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true, detectCollisions = true;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public Vector3 velocity, angularVelocity, centerOfMass;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void MovePosition(Vector3 p) => position = p;
        public void MoveRotation(Quaternion r) => rotation = r;
        public void AddForce(Vector3 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
        public void Sleep() { velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center, size = Vector3.one;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal bool Contains(Vector3 p)
        {
            var c = center + transform.position;
            return Math.Abs(p.x - c.x) <= size.x / 2f && Math.Abs(p.y - c.y) <= size.y / 2f && Math.Abs(p.z - c.z) <= size.z / 2f;
        }
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider
    {
        public float radius { get => size.x / 2f; set => size = Vector3.one * (value * 2f); }
    }

    public class PropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height = 8f) { this.height = height; } }
    public class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    public class MultilineAttribute : PropertyAttribute { public MultilineAttribute(int lines = 3) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class DisallowMultipleComponent : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName, int order = 0) { } }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected AndroidJavaObject() { }
        public AndroidJavaObject(string className, params object[] args) { throw new Exception("AndroidJavaObject: not an Android device"); }
        static Exception No() => new Exception("AndroidJavaObject: not an Android device");
        public void Call(string methodName, params object[] args) => throw No();
        public T Call<T>(string methodName, params object[] args) => throw No();
        public void CallStatic(string methodName, params object[] args) => throw No();
        public T CallStatic<T>(string methodName, params object[] args) => throw No();
        public T Get<T>(string fieldName) => throw No();
        public T GetStatic<T>(string fieldName) => throw No();
        public void Set<T>(string fieldName, T val) => throw No();
        public void SetStatic<T>(string fieldName, T val) => throw No();
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw new Exception("AndroidJavaClass: not an Android device"); }
    }
}
