// Stand-in for Unity's UnityEngine.PlayerPrefs (Unity is not on this machine): in memory, and in the file FilePath names.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // key -> value (int, float or string)
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string filePath;

        // Setting it loads that file (if there) in place of the values in memory; every change is then written to it.
        public static string FilePath
        {
            set
            {
                filePath = value;
                values.Clear();
                if (!System.IO.File.Exists(value))
                    return;
                var saved = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(value));
                foreach (var e in saved)
                {
                    string v = e.Value.Substring(2);
                    if (e.Value[0] == 'i')
                        values[e.Key] = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (e.Value[0] == 'f')
                        values[e.Key] = float.Parse(v, CultureInfo.InvariantCulture);
                    else
                        values[e.Key] = v;
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteKey(string key)
        {
            if (values.Remove(key))
                Save();
        }

        /// <summary>
        /// Private here, and called after every change, so the file is rewritten at each Set or
        /// DeleteKey. Unity's PlayerPrefs.Save is public, and by default Unity writes changes to
        /// disk when the application quits or when Save is called.
        /// </summary>
        static void Save()
        {
            if (filePath == null)
                return;
            var saved = new Dictionary<string, string>();
            foreach (var e in values)
                saved[e.Key] = (e.Value is int ? "i:" : e.Value is float ? "f:" : "s:") + System.Convert.ToString(e.Value, CultureInfo.InvariantCulture);
            System.IO.File.WriteAllText(filePath, System.Text.Json.JsonSerializer.Serialize(saved));
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            Save();
        }

        internal static void Clear()
        {
            values.Clear();
            filePath = null;
        }
    }
}
