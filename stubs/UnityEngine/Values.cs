// Stand-in for the Unity engine (not Unity's code): vectors, time, random numbers, logging, the
// application, saved settings, the screen and touch input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 gap = target - current;
            float distance = gap.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f)
                return target;
            return current + gap * (maxDistanceDelta / distance);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static float time;
        public static int frameCount;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// A whole number from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }

        /// <summary>
        /// Only prints a line; Unity's Debug.Break pauses the editor.
        /// </summary>
        public static void Break()
        {
            Console.WriteLine("debug: break");
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address; Unity passes it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open url: " + url);
        }

        /// <summary>
        /// Unity ends the player here; this stub prints, writes the settings through
        /// PlayerPrefs.Save, raises Engine.quit and returns normally.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            PlayerPrefs.Save();
            Engine.quit = true;
        }
    }

    /// <summary>
    /// Kept in memory; Save writes them as "key=value" lines to the file the host named.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static string path;

        internal static void Load(string file)
        {
            path = file;
            ints.Clear();
            if (file != null && File.Exists(file))
                foreach (string[] pair in File.ReadAllLines(file).Select(l => l.Split('=')).Where(p => p.Length == 2))
                    ints[pair[0]] = int.Parse(pair[1], CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void Save()
        {
            if (path != null)
                File.WriteAllLines(path, ints.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public enum ScreenOrientation
    {
        Portrait,
        LandscapeLeft
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Plain settable fields starting at 480 by 800; Unity's Screen.width and Screen.height are
        /// read-only and report the real display.
        /// </summary>
        public static int width = 480;
        public static int height = 800;
        public static ScreenOrientation orientation;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    /// <summary>
    /// What the host set for the current frame.
    /// </summary>
    public static class Input
    {
        static Touch[] current = new Touch[0];
        static KeyCode key;

        internal static void Set(Touch[] touches, KeyCode down)
        {
            current = touches ?? new Touch[0];
            key = down;
        }

        public static Touch[] touches => (Touch[])current.Clone();

        public static int touchCount => current.Length;

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        public static bool GetKeyDown(KeyCode code)
        {
            return code != KeyCode.None && key == code;
        }
    }
}

namespace UnityEngine.UI
{
    // The game names this namespace and uses nothing in it; a namespace needs a type to exist.
    internal static class Placeholder
    {
    }
}
