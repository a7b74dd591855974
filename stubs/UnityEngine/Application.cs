// Stand-in for the Unity engine: the player (levels, platform, time, screen) and saved preferences,
// kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static int levelCount => Host.Scenes.Length;
        public static RuntimePlatform platform { get; internal set; }

        // Loads at the end of the frame, through the host's builder for that scene index.
        public static void LoadLevel(int index) => Host.pendingLevel = index;

        public static void Quit() => Host.QuitRequested = true;
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

    // Game time: a fixed step a frame, not the wall clock.
    public static class Time
    {
        public static float time => Host.frame * Host.Step;
        public static float deltaTime => Host.Step;
        public static float timeSinceLevelLoad => time - Host.levelLoadTime;
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
        public static void Save() { }
    }
}
