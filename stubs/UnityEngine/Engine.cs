// Stand-in for Unity's engine services: Time, Physics, Screen, Application, Debug, PlayerPrefs, Resources, LayerMask, Input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        internal static float time;
        internal static int frameCount;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws a NullReferenceException here, whereas Unity logs it as "Null".
        /// </summary>
        public static void Log(object message) { EngineHost.Log.Add(message.ToString()); }
        public static void LogWarning(object message) { EngineHost.Log.Add("Warning: " + message); }
        public static void LogError(object message) { EngineHost.Log.Add("Error: " + message); }
    }

    // Kept in a file of the user's, as Unity keeps them per user and product.
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(EngineHost.PlayerPrefsPath))
                        foreach (string line in File.ReadAllLines(EngineHost.PlayerPrefsPath))
                        {
                            int eq = line.LastIndexOf('=');
                            if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                        }
                }
                return values;
            }
        }

        internal static void Unload() { values = null; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }
        /// <summary>
        /// Each call rewrites the whole file at once, whereas Unity writes preferences to disk only
        /// on quit or on PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(EngineHost.PlayerPrefsPath));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(EngineHost.PlayerPrefsPath, lines);
        }
    }

    // Assets of the project's Resources folders, copied beside the program by the build.
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, path + ".*"))
            {
                Object asset = null;
                // Only files ending in .shader become an asset, so textures, prefabs and every
                // other kind give null here, unlike Unity, which loads any asset type.
                if (file.EndsWith(".shader")) asset = new Shader();
                if (asset != null && type.IsInstanceOfType(asset)) { asset.name = path; return asset; }
            }
            return null;
        }
        /// <summary>
        /// Both unload methods do nothing here, unlike Unity, which frees the assets.
        /// </summary>
        public static void UnloadUnusedAssets() { }
        public static void UnloadAsset(Object assetToUnload) { }
    }

    // Layer and tag names come from ProjectSettings/TagManager.asset, copied beside the program by the build.
    public static class LayerMask
    {
        private static Dictionary<string, int> layers;
        private static HashSet<string> tags;

        private static void Read()
        {
            if (layers != null) return;
            layers = new Dictionary<string, int>();
            tags = new HashSet<string> { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };
            string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
            bool inTags = false;
            foreach (string line in File.ReadAllLines(file))
            {
                Match layer = Regex.Match(line, @"Layer (\d+): *(\S.*)$");
                if (layer.Success) layers[layer.Groups[2].Value.Trim()] = int.Parse(layer.Groups[1].Value);
                if (line.Trim() == "tags:") inTags = true;
                else if (inTags && line.TrimStart().StartsWith("- ")) tags.Add(line.Trim().Substring(2).Trim());
                else inTags = false;
            }
        }

        public static int NameToLayer(string layerName) { Read(); int l; return layers.TryGetValue(layerName, out l) ? l : -1; }
        internal static bool TagDefined(string tag) { Read(); return tags.Contains(tag); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Return = 13, A = 97, D = 100, RightArrow = 275, LeftArrow = 276 }

    // Fed by EngineHost between frames.
    public static class Input
    {
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static bool mouseDown;

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static string inputString { get; internal set; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 is reported here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
    }
}
