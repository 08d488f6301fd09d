// Stand-in for the Unity engine: saved settings, log, input, screen and application services,
// kept in memory. Nothing is written to disk and no browser opens.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        internal static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    /// <summary>
    /// Only three key codes exist here; Unity's KeyCode has one for every key.
    /// </summary>
    public enum KeyCode { Space, Z, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        public static bool GetKeyDown(string name) { return Engine.keysDown.Contains(name.ToLowerInvariant()); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
        public static void Quit() { Engine.QuitRequested = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
    }
}

namespace UnityEngine.Audio
{
    // The game names this namespace but uses none of its types.
    internal class AudioNamespace { }
}
