// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in <persistentDataPath>/playerprefs.txt (loaded lazily, written by Save).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // value kinds: 'i' int, 'f' float, 's' string
        static Dictionary<string, KeyValuePair<char, string>> data;
        static string loadedFrom;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, KeyValuePair<char, string>> Data
        {
            get
            {
                string path = FilePath;
                // If persistentDataPath has changed since the last load, the keys held in memory
                // are dropped, whether saved or not, and the file at the new path is read instead.
                if (data != null && loadedFrom == path) return data;
                data = new Dictionary<string, KeyValuePair<char, string>>();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        // line: <kind>\t<escaped key>\t<escaped value>
                        string[] p = line.Split('\t');
                        if (p.Length == 3 && p[0].Length == 1) data[Unescape(p[1])] = new KeyValuePair<char, string>(p[0][0], Unescape(p[2]));
                    }
                return data;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static bool TryGet(string key, char kind, out string value)
        {
            KeyValuePair<char, string> v;
            if (key != null && Data.TryGetValue(key, out v) && v.Key == kind) { value = v.Value; return true; }
            value = null; return false;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v; return TryGet(key, 'i', out v) ? int.Parse(v, Inv) : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { string v; return TryGet(key, 'f', out v) ? float.Parse(v, Inv) : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return TryGet(key, 's', out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data[key] = new KeyValuePair<char, string>('i', value.ToString(Inv)); }
        public static void SetFloat(string key, float value) { Data[key] = new KeyValuePair<char, string>('f', value.ToString("R", Inv)); }
        public static void SetString(string key, string value) { Data[key] = new KeyValuePair<char, string>('s', value ?? ""); }
        public static bool HasKey(string key) { return key != null && Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (key != null) Data.Remove(key); }
        public static void DeleteAll() { Data.Clear(); }

        /// <summary>
        /// Changes reach the file only through this call in the stub, while Unity also writes
        /// PlayerPrefs to disk when the application quits.
        /// </summary>
        public static void Save()
        {
            if (data == null) return; // nothing loaded or changed
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var sb = new StringBuilder();
            foreach (var kv in data) sb.Append(kv.Value.Key).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        /// <summary>Stand-in only: forget the keys held in memory (next access reloads from the file).</summary>
        public static void Reload() { data = null; loadedFrom = null; }
    }
}
