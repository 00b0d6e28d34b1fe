// Stand-in for the game engine: the state the host sets (input, screen, time) and the
// engine's stores and output (preferences, log, application).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { A }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] touchList = new Touch[0];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool mouseDown, mouseUp;

        public static bool multiTouchEnabled { get; set; }
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static int touchCount => touchList.Length;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        // The host has no keyboard: no key is ever pressed.
        public static bool GetKeyDown(KeyCode key) => false;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;

        /// <summary>Stand-in setter: a finger's touch for the next frame.</summary>
        public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            touchList = touchList.Where(t => t.fingerId != fingerId)
                .Append(new Touch { fingerId = fingerId, position = position, phase = phase }).ToArray();
        }

        /// <summary>Stand-in setter: the mouse position, and a press or release of button 0 this frame.</summary>
        public static void SetMouse(Vector3 position, bool down, bool up)
        {
            mousePosition = position;
            mouseDown |= down;
            mouseUp |= up;
        }

        /// <summary>Stand-in setter: an axis value that holds until changed.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame()
        {
            mouseDown = mouseUp = false;
            touchList = touchList.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => { t.phase = t.phase == TouchPhase.Began ? TouchPhase.Stationary : t.phase; return t; }).ToArray();
        }

        internal static void Reset()
        {
            EndFrame();
            touchList = new Touch[0];
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 800;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Saved preferences, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();

        /// <summary>Stand-in only: every saved key and value, for the host to print.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => prefs.ToList();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => PlayerLoop.LoadLevel(name);
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }
}
