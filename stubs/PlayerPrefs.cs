// Stand-in for PreviewLabs.PlayerPrefs, written from its callers here: a key-value store kept in
// one file under Application.persistentDataPath. Setters change the values in memory; Flush writes
// the file, and the next run reads what was flushed.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string file = FilePath;
                if (file != loadedFrom)
                {
                    loadedFrom = file;
                    values = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        static string Get(string key) { return Values.TryGetValue(key, out string v) ? v : null; }

        static void Set(string key, string value) { Values[key] = value; }

        static float Parse(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        static string Format(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }

        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key); return v == null ? defaultValue : Parse(v); }

        public static void SetFloat(string key, float value) { Set(key, Format(value)); }

        public static bool GetBool(string key, bool defaultValue = false) { string v = Get(key); return v == null ? defaultValue : v == "True"; }

        public static void SetBool(string key, bool value) { Set(key, value ? "True" : "False"); }

        public static Color GetColor(string key, Color defaultValue)
        {
            string v = Get(key);
            if (v == null) return defaultValue;
            string[] p = v.Split(' ');
            return new Color(Parse(p[0]), Parse(p[1]), Parse(p[2]), Parse(p[3]));
        }

        public static void SetColor(string key, Color value) { Set(key, Format(value.r) + " " + Format(value.g) + " " + Format(value.b) + " " + Format(value.a)); }

        public static void Flush()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }
}
