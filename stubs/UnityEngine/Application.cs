// Stand-in for the Unity engine: level loading, saved preferences, the log, the frame's time and
// editor lines. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The level replaces the scene at the end of the frame.</summary>
        public static void LoadLevel(string a_name)
        {
            Engine.s_next_level = a_name;
        }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Time
    {
        /// <summary>A fixed step: every frame lasts 0.02 s.</summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    /// <summary>Kept as key=value lines in a plain text file, by default in the working folder.</summary>
    public static class PlayerPrefs
    {
        static string s_file = "PlayerPrefs.txt";
        static Dictionary<string, string> s_values;

        /// <summary>Points the preferences at another file, read anew.</summary>
        public static string file
        {
            set
            {
                s_file = value;
                s_values = null;
            }
        }

        static Dictionary<string, string> Values()
        {
            if (s_values == null)
            {
                s_values = new Dictionary<string, string>();
                if (File.Exists(s_file))
                {
                    foreach (string l_line in File.ReadAllLines(s_file))
                    {
                        int l_equals = l_line.IndexOf('=');
                        s_values[l_line.Substring(0, l_equals)] = l_line.Substring(l_equals + 1);
                    }
                }
            }
            return s_values;
        }

        public static bool HasKey(string a_key)
        {
            return Values().ContainsKey(a_key);
        }

        public static string GetString(string a_key)
        {
            string l_value;
            return Values().TryGetValue(a_key, out l_value) ? l_value : "";
        }

        public static void SetString(string a_key, string a_value)
        {
            Values()[a_key] = a_value;
        }

        public static void Save()
        {
            List<string> l_lines = new List<string>();
            foreach (KeyValuePair<string, string> l_pair in Values())
            {
                l_lines.Add(l_pair.Key + "=" + l_pair.Value);
            }
            File.WriteAllLines(s_file, l_lines);
        }
    }

    /// <summary>Writes to standard error, as Unity's console would show it.</summary>
    public static class Debug
    {
        public static void Log(object a_message)
        {
            Console.Error.WriteLine(a_message);
        }

        public static void LogWarning(object a_message)
        {
            Console.Error.WriteLine("warning: " + a_message);
        }

        public static void LogError(object a_message)
        {
            Console.Error.WriteLine("error: " + a_message);
        }

        public static void LogError(object a_message, Object a_context)
        {
            LogError(a_context.name + ": " + a_message);
        }
    }

    /// <summary>Writes the line, in screen pixels, as the editor's view would show it.</summary>
    public static class Gizmos
    {
        public static void DrawLine(Vector3 a_from, Vector3 a_to)
        {
            Vector3 l_from = Camera.main.WorldToScreenPoint(a_from), l_to = Camera.main.WorldToScreenPoint(a_to);
            Engine.Output.WriteLine($"  line ({l_from.x:0}, {l_from.y:0}) to ({l_to.x:0}, {l_to.y:0})");
        }
    }
}
