// Stands in for UnityEngine.PlayerPrefs: saved player data, kept in the plain text file named by the
// environment variable PLAYERPREFS_FILE (default playerprefs.txt in the current folder). One entry a
// line: kind (i, f or s), key and value separated by tabs, with \ tab, newline and return escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;
        private static string s_Path;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key) is int value ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Get(key) is float value ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key) is string value ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void Save()
        {
            Load(false);
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> entry in s_Values)
            {
                string kind = entry.Value is int ? "i" : entry.Value is float ? "f" : "s";
                string value = entry.Value is float number
                    ? number.ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(entry.Value, CultureInfo.InvariantCulture);
                text.Append(kind).Append('\t').Append(Escape(entry.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(s_Path, text.ToString());
        }

        // Reads the file that PLAYERPREFS_FILE names now.
        internal static void Load()
        {
            Load(true);
        }

        private static void Load(bool again)
        {
            if (s_Values != null && !again)
            {
                return;
            }
            s_Path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
            s_Values = new Dictionary<string, object>();
            if (!File.Exists(s_Path))
            {
                return;
            }
            foreach (string line in File.ReadAllText(s_Path).Split('\n'))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string value = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i": s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "f": s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture); break;
                    default: s_Values[key] = value; break;
                }
            }
        }

        private static object Get(string key)
        {
            Load(false);
            return s_Values.TryGetValue(key, out object value) ? value : null;
        }

        private static void Set(string key, object value)
        {
            Load(false);
            s_Values[key] = value;
            // Unity's Set methods keep the change in memory until Save or quit. This stub rewrites
            // the whole file on every SetInt, SetFloat and SetString.
            Save();
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string text)
        {
            StringBuilder result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    result.Append(text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i]);
                }
                else
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }
    }
}
