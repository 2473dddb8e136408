// Stand-in for the Unity engine (UnityEngine): plain behaviour, no renderer.
// Application, Screen, PlayerPrefs (kept in a file), Debug (through Engine.Log).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    // Unity 4's values for the members the game uses.
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { English = 10, Japanese = 22, Korean = 23 }

    public static class Application
    {
        static string s_dataPath;

        // The build defines UNITY_ANDROID, so the game runs its Android paths.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }

        // From the machine's UI culture: ja, ko, otherwise English.
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    default: return SystemLanguage.English;
                }
            }
        }

        // $NUMER0N_DATA if set, else ~/.numer0n; created on first use.
        public static string persistentDataPath
        {
            get
            {
                if (s_dataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("NUMER0N_DATA");
                    s_dataPath = !string.IsNullOrEmpty(env) ? env
                        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".numer0n");
                }
                Directory.CreateDirectory(s_dataPath);
                return s_dataPath;
            }
        }

        // The level is swapped by the start program, through Engine.LoadLevelRequested at the end of the frame.
        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
        /// <summary>
        /// This only logs the URL, whereas Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        // A 640x960 portrait phone: the 3:2 screen the game's CommonFunc.ClientWidth/ClientHeight (640x960) are made for.
        public static int width { get; } = 640;
        public static int height { get; } = 960;
    }

    // Kept in <persistentDataPath>/PlayerPrefs.json; Save writes it, and it is read back on first use after a restart.
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static readonly object s_lock = new object();
        static Store s_store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                if (s_store != null) return s_store;
                try { s_store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: unreadable " + FilePath + ": " + e.Message); }
                return s_store ?? (s_store = new Store());
            }
        }

        static void Set<T>(Func<Store, Dictionary<string, T>> pick, string key, T value)
        {
            lock (s_lock)
            {
                Store d = Data;
                d.Ints.Remove(key); d.Strings.Remove(key);
                pick(d)[key] = value;
            }
        }
        static T Get<T>(Func<Store, Dictionary<string, T>> pick, string key, T defaultValue)
        {
            lock (s_lock) return pick(Data).TryGetValue(key, out T v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(d => d.Ints, key, value); }
        public static int GetInt(string key, int defaultValue) { return Get(d => d.Ints, key, defaultValue); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static void SetString(string key, string value) { Set(d => d.Strings, key, value ?? ""); }
        public static string GetString(string key, string defaultValue) { return Get(d => d.Strings, key, defaultValue); }
        public static string GetString(string key) { return GetString(key, ""); }

        /// <summary>
        /// Only Save writes the file, so values set since the last Save are lost on exit. Unity
        /// also writes preferences to disk when the application quits.
        /// </summary>
        public static void Save()
        {
            lock (s_lock)
            {
                string path = FilePath, tmp = path + ".tmp";
                File.WriteAllText(tmp, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
                File.Move(tmp, path, true);
            }
        }
    }

    // Thread-safe: the game logs from its socket threads.
    public static class Debug
    {
        /// <summary>
        /// Always false here, unlike Unity, where it is true in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
    }
}
