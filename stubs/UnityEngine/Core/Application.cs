// Stand-in for UnityEngine.Application and PlayerPrefs: the data folder comes from UNITY_DATA_PATH; prefs live in a file there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                // Unity picks a per-platform folder instead of reading an environment variable.
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "standin-game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static int targetFrameRate { get; set; } = -1;
        public static int quitCount { get; private set; }
        public static bool quitRequested { get { return quitCount > 0; } }
        /// <summary>
        /// Nothing exits in this stub; each call only raises quitCount, while Unity closes the
        /// player.
        /// </summary>
        public static void Quit() { quitCount++; }
        internal static void Reset() { quitCount = 0; targetFrameRate = -1; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        // Each line: type letter, key, value, tab separated.
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3) values[parts[1]] = parts[0] + Unescape(parts[2]);
                    }
                return values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
        /// <summary>
        /// Every set rewrites the whole file in this stub; Unity writes PlayerPrefs to disk only on
        /// Save or when the application quits.
        /// </summary>
        static void Set(string key, char type, string value) { Values[key] = type + value; Save(); }
        static bool TryGet(string key, char type, out string value)
        {
            value = null;
            if (!Values.TryGetValue(key, out string stored) || stored[0] != type) return false;
            value = stored.Substring(1);
            return true;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static int GetInt(string key, int defaultValue = 0) { return TryGet(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return TryGet(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values) lines.Add(kv.Value[0] + "\t" + Escape(kv.Key) + "\t" + Escape(kv.Value.Substring(1)));
            File.WriteAllLines(FilePath, lines);
        }
        internal static void Reload() { values = null; }
    }
}
