// Stand-in for the Unity engine (UnityEngine): time, touch input, the screen, PlayerPrefs kept in
// memory, Debug and Application, each writing through Engine.Write.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double elapsed;
        public static float deltaTime;
        public static float timeScale = 1;
        public static int frameCount;
        public static float time { get { return (float)elapsed; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static List<Touch> list = new List<Touch>();
        public static Touch[] touches { get { return list.ToArray(); } }
        public static int touchCount { get { return list.Count; } }

        // A touch begins for one frame, then stays; a lifted one ends for one frame, then goes.
        internal static void NextFrame()
        {
            list.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < list.Count; i++)
                if (list[i].phase == TouchPhase.Began) list[i] = new Touch { position = list[i].position, phase = TouchPhase.Stationary };
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, where Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class PlayerPrefs
    {
        internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        /// <summary>
        /// Does nothing here, since values stay in memory; Unity writes them to persistent storage.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Engine.Write("OpenURL " + url); }
    }
}
