// Stand-in for Unity's engine services (Time, Random, Debug, PlayerPrefs, Application, Screen, Input, Resources,
// SceneManager), written for this project's scripts; the host sets what a device would provide.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>Game time advanced by EngineHost.Frame: deltaTime is the host's step times timeScale.</summary>
    public static class Time
    {
        internal static double now, unscaledNow;
        static float scale = 1f;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Negative values are clamped to 0 here, with no upper bound; Unity rejects a timeScale
        /// outside 0 to 100 with an error.
        /// </summary>
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

        internal static void Advance(float realDeltaTime)
        {
            frameCount++;
            unscaledDeltaTime = realDeltaTime;
            deltaTime = realDeltaTime * scale;
            unscaledNow += realDeltaTime;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = unscaledNow = 0;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            scale = 1f;
        }
    }

    /// <summary>One seedable generator for the whole game.</summary>
    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>
        /// The sequence comes from System.Random, so a seed gives other numbers than Unity's own
        /// generator does for the same seed.
        /// </summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>In [0, 1], both ends included.</summary>
        public static float value { get { return rng.Next(0x1000001) / 16777216f; } }

        /// <summary>min included, max excluded (min when max &lt;= min).</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        /// <summary>min and max included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }

    /// <summary>Writes to EngineHost.LogSink; warnings, errors and exceptions are prefixed.</summary>
    public static class Debug
    {
        static void Write(string prefix, object message)
        {
            Action<string> sink = EngineHost.LogSink;
            // With no sink set the message is dropped; Unity writes it to the console and the
            // player log.
            if (sink != null) sink(prefix + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }

    /// <summary>
    /// Kept in EngineHost.PrefsFile, written on every Set and read at first use; one "type key value" line per
    /// key, tab-separated, with backslash escapes.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        internal static void Unload() { prefs = null; }

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                string file = EngineHost.PrefsFile;
                if (file == null || !File.Exists(file)) return prefs;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), v = Unescape(p[2]);
                    if (p[0] == "i") prefs[key] = int.Parse(v, CultureInfo.InvariantCulture);
                    else if (p[0] == "f") prefs[key] = float.Parse(v, CultureInfo.InvariantCulture);
                    else prefs[key] = v;
                }
                return prefs;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            // The file is rewritten on every Set here; Unity keeps changes in memory until Save is
            // called or the application quits.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static void Save()
        {
            string file = EngineHost.PrefsFile;
            if (file == null || prefs == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in prefs)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    /// <summary>platform and the paths are set by the host.</summary>
    public static class Application
    {
        /// <summary>
        /// These are settable so the host can choose them; in Unity platform and both paths are
        /// read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here; Unity's Screen.width and Screen.height are read-only.
        /// </summary>
        public static int width { get; set; } = 750;
        public static int height { get; set; } = 1334;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// <summary>The pointer as the host sets it (EngineHost.SetMouseButton, mousePosition in screen pixels).</summary>
    public static class Input
    {
        static readonly bool[] buttons = new bool[3];

        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) { return button >= 0 && button < buttons.Length && buttons[button]; }

        internal static void Set(int button, bool down) { if (button >= 0 && button < buttons.Length) buttons[button] = down; }

        internal static void Reset()
        {
            Array.Clear(buttons, 0, buttons.Length);
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>Assets the host registered with EngineHost.RegisterResource, built at first load and then shared.</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>null (and a warning) when nothing of that type is registered at path.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            Func<Object> factory;
            if (!World.loaded.TryGetValue(path, out asset) && World.resources.TryGetValue(path, out factory))
            {
                using (EngineHost.PrefabScope()) asset = factory();
                World.loaded[path] = asset;
            }
            if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            // Unity's Resources.Load returns null without logging a warning.
            Debug.LogWarning("Resources.Load: no " + systemTypeInstance.Name + " at '" + path + "'");
            return null;
        }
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
        /// <summary>At the end of the frame: the roots not kept by DontDestroyOnLoad go, the registered scene is built.</summary>
        public static void LoadScene(string sceneName) { World.pendingScene = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = World.activeScene }; }
    }
}
