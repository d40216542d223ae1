// A plain stand-in for the Unity engine, not Unity itself: keyboard input, saved settings,
// quality level and quitting, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keyboard state lives in two key sets, held and last, which GetAxis, GetKeyDown and
    /// anyKeyDown read. PlayerPrefs keeps typed values in memory, refilled by Load and written by
    /// Save as tab-separated lines. Quality level and quitting only store a value, and the key
    /// codes carry numbers other than Unity's.
    /// </summary>
    public enum KeyCode
    {
        Q,
        D,
        Z,
        LeftArrow,
        RightArrow,
        UpArrow,
        Escape
    }

    public static class Input
    {
        internal static readonly Dictionary<string, (KeyCode negative, KeyCode positive)> axes = new Dictionary<string, (KeyCode, KeyCode)>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            if (!axes.TryGetValue(axisName, out var axis))
            {
                throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
            // The axis jumps straight to -1, 0 or 1 with no smoothing, unlike Unity's keyboard
            // axes.
            return (held.Contains(axis.positive) ? 1f : 0f) - (held.Contains(axis.negative) ? 1f : 0f);
        }

        // True on the first frame a key is held.
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);

        public static bool anyKeyDown => held.Any(k => !last.Contains(k));
    }

    // One value per key; Save writes them to the file that the next start reads back.
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path))
            {
                return;
            }
            foreach (string[] parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
            {
                values[parts[1]] = parts[0] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                    : parts[0] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
            }
        }

        public static void Save()
        {
            if (file != null)
            {
                File.WriteAllLines(file, values.Select(v => (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + v.Key + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
    }

    public static class QualitySettings
    {
        internal static int level;

        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        // Ends the host's run.
        public static void Quit() => Host.quit = true;
    }
}
