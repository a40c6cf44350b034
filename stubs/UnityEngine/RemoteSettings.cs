// Stand-in for UnityEngine.RemoteSettings (the remote-config server): values come from a key=value file the host loads.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class RemoteSettings
    {
        public delegate void UpdatedEventHandler();

        public static event UpdatedEventHandler Updated;

        static Dictionary<string, string> values = new Dictionary<string, string>();

        // Reads `key=value` lines (blank lines and # comments skipped), replaces every value and raises Updated.
        public static void Load(string path)
        {
            Dictionary<string, string> read = new Dictionary<string, string>();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || eq < 0)
                {
                    continue;
                }
                read[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            values = read;
            Updated?.Invoke();
        }

        // One value changed on the server (the host's `remote` command); raises Updated.
        public static void Set(string key, string value)
        {
            values[key] = value;
            Updated?.Invoke();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return values.ContainsKey(key) && int.TryParse(values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float v;
            return values.ContainsKey(key) && float.TryParse(values[key], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }
    }
}
