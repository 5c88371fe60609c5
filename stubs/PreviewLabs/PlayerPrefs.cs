// Stand-in for PreviewLabs.PlayerPrefs: typed values kept in memory, loaded lazily from "previewlabs_prefs.txt" in
// Application.persistentDataPath; Flush (and Application.quitting) writes the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        const string FileName = "previewlabs_prefs.txt";
        static readonly object gate = new object();
        static Dictionary<string, object> values;
        static string loadedFrom;
        static bool subscribed;

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static bool GetBool(string key, bool defaultValue = false) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static Color GetColor(string key) { return Get(key, Color.black); }
        public static Color GetColor(string key, Color defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetBool(string key, bool value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void SetColor(string key, Color value) { Set(key, value); }

        public static bool HasKey(string key)
        {
            lock (gate)
            {
                return Load().ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                Load().Remove(key);
            }
        }

        public static void DeleteAll()
        {
            lock (gate)
            {
                Load().Clear();
            }
        }

        public static void Flush()
        {
            lock (gate)
            {
                if (values == null)
                {
                    return;
                }
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, object> kv in values)
                {
                    string type, text;
                    object v = kv.Value;
                    if (v is int) { type = "int"; text = ((int)v).ToString(CultureInfo.InvariantCulture); }
                    else if (v is float) { type = "float"; text = ((float)v).ToString("R", CultureInfo.InvariantCulture); }
                    else if (v is bool) { type = "bool"; text = (bool)v ? "1" : "0"; }
                    else if (v is Color)
                    {
                        Color c = (Color)v;
                        type = "color";
                        text = string.Join(" ", Array.ConvertAll(new[] { c.r, c.g, c.b, c.a }, f => f.ToString("R", CultureInfo.InvariantCulture)));
                    }
                    else { type = "string"; text = (string)v; }
                    sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
                }
                Directory.CreateDirectory(loadedFrom);
                string path = Path.Combine(loadedFrom, FileName);
                File.WriteAllText(path + ".tmp", sb.ToString(), new UTF8Encoding(false));
                File.Move(path + ".tmp", path, true);
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (gate)
            {
                object v;
                return Load().TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
            }
        }

        static void Set(string key, object value)
        {
            lock (gate)
            {
                Load()[key] = value;
            }
        }

        static void OnQuitting()
        {
            Flush();
            lock (gate)
            {
                values = null;
            }
        }

        static Dictionary<string, object> Load()
        {
            if (!subscribed)
            {
                Application.quitting += OnQuitting;
                subscribed = true;
            }
            string folder = Application.persistentDataPath;
            if (values != null && folder == loadedFrom)
            {
                return values;
            }
            values = new Dictionary<string, object>();
            loadedFrom = folder;
            string path = Path.Combine(folder, FileName);
            if (!File.Exists(path))
            {
                return values;
            }
            foreach (string line in File.ReadAllText(path).Split('\n'))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[0]), text = Unescape(parts[2]);
                CultureInfo ci = CultureInfo.InvariantCulture;
                try
                {
                    switch (parts[1])
                    {
                        case "int": values[key] = int.Parse(text, ci); break;
                        case "float": values[key] = float.Parse(text, ci); break;
                        case "bool": values[key] = text == "1"; break;
                        case "string": values[key] = text; break;
                        case "color":
                            string[] f = text.Split(' ');
                            values[key] = new Color(float.Parse(f[0], ci), float.Parse(f[1], ci), float.Parse(f[2], ci), float.Parse(f[3], ci));
                            break;
                    }
                }
                catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException)
                {
                }
            }
            return values;
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }
    }
}
