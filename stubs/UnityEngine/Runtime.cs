// Stand-in for the Unity engine (not Unity's code): time, input, the console, the application,
// resources and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// The fixed step inside FixedUpdate, else the frame's scaled step.
        /// </summary>
        public static float deltaTime
        {
            get { return Engine.inFixedUpdate ? Engine.frameTime : Engine.frameTime * timeScale; }
        }

        public static float time
        {
            get { return Engine.time; }
        }
    }

    public enum KeyCode
    {
        Space, Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8,
        A, B, C, D, E, F, G, R, S, T, V, W
    }

    /// <summary>
    /// What the start feeds in for the coming frame; it is cleared after that frame, but for the
    /// mouse position.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly bool[] buttons = new bool[3];

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttons[button];
        }

        internal static void Clear()
        {
            keys.Clear();
            Array.Clear(buttons);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>
        /// Draws in the editor only, so nothing in a built game.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.running = false;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Looks for the asset under the Resources folder shipped beside the game; null when there
        /// is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0)
            {
                return null;
            }
            return new T { name = Path.GetFileName(path) };
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
