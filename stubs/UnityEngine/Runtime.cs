// Stand-in for Unity's runtime services: Time, Input, Debug, Cursor, PlayerPrefs (kept in a small file) and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, E, F, G, J, L, N, O, P, Q, S, U, V, W, Space, LeftShift, Escape, LeftBracket, RightBracket, Mouse0, Mouse1
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }
        public static float deltaTime { get { return Engine.step; } }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static float mouseX, mouseY;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey(Parse(name));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(Parse(name));
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetButton(string name)
        {
            // Only Jump is mapped, to Space; any other name gives false here, where Unity reads
            // buttons from its input settings.
            return name == "Jump" && GetKey(KeyCode.Space);
        }

        public static float GetAxis(string name)
        {
            switch (name)
            {
                // Keys give a raw -1, 0 or 1 at once, without the smoothing Unity's GetAxis
                // applies.
                case "Vertical": return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
                case "Horizontal": return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
                case "Mouse X": return mouseX;
                case "Mouse Y": return mouseY;
                default: throw new ArgumentException("Input Axis " + name + " is not setup.");
            }
        }

        static KeyCode Parse(string name)
        {
            return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Draws nothing, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";

        static Dictionary<string, string> Read()
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out string value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> all = Read();
            all[key] = value.ToString();
            File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }
    }
}
