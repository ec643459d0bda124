// A stand-in for Unity's value types and static services (math, random, time, input, application, log, saved data).
// Not Unity: only what the game's scripts call, and what the host's part needs to drive them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextSingle never gives 1, so max is never returned here, unlike Unity, where the
            // float Range and value include their upper end.
            return min + (max - min) * random.NextSingle();
        }

        public static float value
        {
            get { return random.NextSingle(); }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        // The host presses a key: it is down during the next frame.
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        public static event Action quitting;

        public static RuntimePlatform platform
        {
            // Always Linux here, while Unity reports the platform actually running.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void Quit()
        {
            // Only saves and raises quitting, so the host's loop has to stop itself; Unity's
            // player exits.
            PlayerPrefs.Save();
            quitting?.Invoke();
        }

        // There is no browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("Opened URL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Does nothing here; Unity pauses the editor.
        /// </summary>
        public static void Break()
        {
        }
    }

    // Saved in a file in the working folder, so that it outlives a restart.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;
        static bool dirty;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
                    {
                        string[] parts = line.Split('\t');
                        prefs[parts[1]] = parts[0] == "i" ? int.Parse(parts[2]) : parts[2];
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            dirty = true;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Prefs.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            dirty = true;
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            dirty = true;
        }

        public static void Save()
        {
            // StandIn.Frame calls Save after every frame, so changes reach the file within a
            // frame, while Unity writes them on Save or on quitting.
            if (dirty)
            {
                var lines = new List<string>();
                foreach (var pair in Prefs)
                {
                    lines.Add((pair.Value is int ? "i" : "s") + "\t" + pair.Key + "\t" + pair.Value);
                }
                File.WriteAllLines(FileName, lines);
                dirty = false;
            }
        }
    }

    public class Sprite : Object
    {
    }

    // Plays no clips: it remembers the state asked for.
    public class Animator : Component
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }
}
