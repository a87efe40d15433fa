// Stand-in for UnityEngine.PlayerPrefs (engine not available here): kept in prefs.txt in $STANDIN_PREFS_DIR.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        /// <summary>The file: $STANDIN_PREFS_DIR/prefs.txt, default under the local application data folder.</summary>
        public static string StandInFile
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("STANDIN_PREFS_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TowerDefenceStandIn");
                return Path.Combine(dir, "prefs.txt");
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(StandInFile)) return values;
                foreach (var line in File.ReadAllLines(StandInFile))
                {
                    var p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string k = Uri.UnescapeDataString(p[0]), v = Uri.UnescapeDataString(p[2]);
                    values[k] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                }
                return values;
            }
        }

        /// <summary>Forgets the values in memory; the next read loads the file again.</summary>
        internal static void Reload() => values = null;

        public static void Save()
        {
            string f = StandInFile;
            Directory.CreateDirectory(Path.GetDirectoryName(f));
            File.WriteAllLines(f, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
                + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        /// <summary>
        /// Every set rewrites the whole file at once. Unity writes to disk only on Save or when the
        /// application quits.
        /// </summary>
        static void Set(string key, object v) { Values[key] = v; Save(); }
        static T Get<T>(string key, T def) => Values.TryGetValue(key, out var v) && v is T t ? t : def;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static bool HasKey(string key) => Values.ContainsKey(key);
    }
}
