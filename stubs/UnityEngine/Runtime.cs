// Stand-in for the Unity engine (UnityEngine): application, time, screen, input, log, saved
// preferences and Resources. The host sets the screen and each frame's input; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }
    public enum SystemLanguage { English = 10, Japanese = 22, Unknown = 42 }

    public static class Application
    {
        /// <summary>
        /// A fixed string, where Unity reports the version of the engine running the game.
        /// </summary>
        public static string unityVersion { get { return "4.6.9f1"; } }
        public static int targetFrameRate = -1;
        /// <summary>
        /// Plain fields that the host may set, where Unity reports the real platform and system
        /// language.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');

        // The switch takes effect at the end of the frame.
        public static void LoadLevel(string name) { Host.RequestLevel(name); }
        public static void LoadLevel(int index) { Host.RequestLevel(Host.SceneNames[index]); }
        public static void Quit() { Host.QuitRequested = true; }
        public static void OpenURL(string url) { Host.OpenedURL = url; }
        /// <summary>
        /// Only logs the file name, where Unity writes an image file.
        /// </summary>
        public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot " + filename); }
    }

    public static class Time
    {
        static int s_Frames;
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed sixtieth of a second scaled by timeScale, not the measured frame time Unity
        /// gives: at timeScale 0.5 each frame is 1/120 s, and at 0 time stops.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f * timeScale; } }
        public static float time { get; private set; }
        /// <summary>
        /// Counts frames at 60 per second rather than wall-clock time and ignores timeScale, so 120
        /// frames read as 2 seconds.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_Frames / 60f; } }
        internal static void Advance() { s_Frames++; time += deltaTime; }
        internal static void Reset() { s_Frames = 0; time = 0; timeScale = 1f; }
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 540;
        /// <summary>
        /// The fullscreen flag is ignored; only width and height change.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class QualitySettings
    {
        static int s_Level = 2;
        public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index) { s_Level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
    }

    public static class Debug
    {
        public static Action<string> Logged = Console.WriteLine;
        public static void Log(object message) { Logged(message == null ? "Null" : message.ToString()); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        A = 97, C = 99, X = 120, Escape = 27,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    // Input of the current frame: the host sets it before running the frame, and it is cleared after.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>(), KeysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> MouseHeld = new HashSet<int>(), MouseDown = new HashSet<int>(), MouseUp = new HashSet<int>();

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return KeysHeld.Contains(key) || KeysDown.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
        public static bool anyKey { get { return KeysHeld.Count + KeysDown.Count + MouseHeld.Count + MouseDown.Count > 0; } }
        public static bool GetMouseButton(int button) { return MouseHeld.Contains(button) || MouseDown.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return MouseDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return MouseUp.Contains(button); }

        // A one-finger tap at a screen point: the touch begins and the mouse button goes down.
        public static void Tap(float x, float y)
        {
            touches = new[] { new Touch { fingerId = 0, position = new Vector2(x, y), phase = TouchPhase.Began } };
            mousePosition = new Vector3(x, y, 0);
            MouseDown.Add(0);
        }

        internal static void Clear()
        {
            touches = new Touch[0];
            KeysHeld.Clear(); KeysDown.Clear(); MouseHeld.Clear(); MouseDown.Clear(); MouseUp.Clear();
        }
    }

    // Keeps its values in a file, so that the next start of the program reads them back.
    public static class PlayerPrefs
    {
        public static string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> s_Values;
        static string s_LoadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null || s_LoadedFrom != FilePath)
                {
                    s_LoadedFrom = FilePath;
                    s_Values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] kv = line.Split('\t');
                            if (kv.Length == 2) s_Values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
                        }
                }
                return s_Values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Rewrites the whole file on every set, where Unity writes to disk on Save or on quit.
            File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        }

        public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }

        // A key missing, or saved as another type, reads as the default.
        static string Get(string key, char type)
        {
            string v;
            return Values.TryGetValue(key, out v) && v[0] == type ? v.Substring(1) : null;
        }
        public static int GetInt(string key) { string v = Get(key, 'i'); return v == null ? 0 : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { string v = Get(key, 'f'); return v == null ? 0f : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return Get(key, 's') ?? ""; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Reads the game's Resources folder beside the program: a text file becomes a TextAsset, a
    // placeholder prefab (.prefab) a GameObject and a placeholder material (.mat) a blank Material;
    // art that no shipped file stands for is null.
    public static class Resources
    {
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        // Each path is looked up once: the same asset, or null, comes back on every later load.
        public static Object Load(string path)
        {
            string key = Path.Combine(Folder, path);
            Object asset;
            if (s_Loaded.TryGetValue(key, out asset)) return asset;
            string dir = Path.GetDirectoryName(key);
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            if (file != null)
            {
                string ext = Path.GetExtension(file);
                asset = ext == ".prefab" ? Prefab.Read(file) : ext == ".mat" ? new Material() : new TextAsset { text = File.ReadAllText(file) };
                asset.name = Path.GetFileName(path);
            }
            return s_Loaded[key] = asset;
        }

        /// <summary>
        /// Empty, so the s_Loaded cache keeps every loaded asset, where Unity frees unused assets.
        /// </summary>
        public static void UnloadUnusedAssets() { }
        internal static void Clear() { s_Loaded.Clear(); }
    }
}
