// Stand-in for Unity's runtime services the scripts use: Time, Application, Screen, Debug, Input,
// SystemInfo, Resources and Social. Where Unity would talk to a device or a platform screen, this
// prints one line on Engine.Output instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>Set once the game has called Quit.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>A folder outside the checkout; GAME_DATA_PATH points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "racing-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() { quitRequested = true; Engine.Print("quit"); }

        public static void OpenURL(string url) { Engine.Print("url: " + url); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 854;
        public static int height { get; set; } = 480;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("log: " + message); }
        public static void LogError(object message) { Engine.Print("error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 acceleration { get; set; }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>Host-facing: the key counts as pressed until the end of the next frame.</summary>
        public static void PressKey(KeyCode key) { down.Add(key); }
        internal static void EndFrame() { down.Clear(); }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
        public static bool supportsRenderTextures { get { return true; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> provided = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Host-facing: an asset that Load returns by this path.</summary>
        public static void Provide(string path, Object asset) { provided[path] = asset; }

        internal static void Clear() { provided.Clear(); loaded.Clear(); }

        /// <summary>A provided asset, else the ScriptableObject held in Resources/PATH.json (its
        /// m_Script names the class, the other properties are its fields), else null.</summary>
        public static Object Load(string path)
        {
            if (provided.TryGetValue(path, out Object asset) || loaded.TryGetValue(path, out asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            string json = File.ReadAllText(file);
            string script = JsonNode.Parse(json)["m_Script"]?.GetValue<string>();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).FirstOrDefault(t => t != null);
            if (type == null) return null;
            var so = (Object)JsonSerializer.Deserialize(json, type, new JsonSerializerOptions { IncludeFields = true });
            so.name = Path.GetFileName(path);
            return loaded[path] = so;
        }
    }

    /// <summary>The platform's leaderboard and achievement screens are not rebuilt: each call prints
    /// one line and answers its callback.</summary>
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.Print("social: report score " + score + " to " + board);
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            Engine.Print("social: report progress " + progress + " on " + achievement);
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI() { Engine.Print("social: show leaderboard"); }

        public static void ShowAchievementsUI() { Engine.Print("social: show achievements"); }
    }
}
