// Stand-in for Unity's UnityEngine.PlayerPrefs: a plain key=value file in a folder the host picks,
// written on Save and when the app quits (Engine.Quit); written from the game's callers.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;

        /// <summary>Where PlayerPrefs.txt is kept; the working folder by default.</summary>
        public static string Folder { get; set; } = Directory.GetCurrentDirectory();

        private static string FilePath
        {
            get { return Path.Combine(Folder, "PlayerPrefs.txt"); }
        }

        /// <summary>Read from the file on first use, one "key=int:5" or "key=float:1.5" a line.</summary>
        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, object>();
                    foreach (string line in File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0])
                    {
                        int split = line.LastIndexOf('=');
                        string value = line.Substring(split + 1);
                        _values[line.Substring(0, split)] = value.StartsWith("int:")
                            ? (object)int.Parse(value.Substring(4), CultureInfo.InvariantCulture)
                            : float.Parse(value.Substring(6), CultureInfo.InvariantCulture);
                    }
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> entry in Values)
            {
                lines.Add(entry.Key + "=" + (entry.Value is int ? "int:" : "float:")
                    + ((System.IFormattable)entry.Value).ToString(null, CultureInfo.InvariantCulture));
            }
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(FilePath, lines);
        }

        /// <summary>Forgets unsaved values; the file is read again on next use.</summary>
        internal static void Reset()
        {
            _values = null;
        }
    }
}
