// Stand-in for the Unity engine's platform services: Time, Input, Screen, Application, PlayerPrefs, Debug, Handheld, the Java bridge, Social, GUI, audio.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>What the stand-ins record that a person would notice on the phone; the player prints each.</summary>
    public static class StandIn
    {
        public static event Action<string> Notice;
        public static void Record(string text) => Notice?.Invoke(text);
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;
        internal static void BeginFrame(float dt) { deltaTime = dt * timeScale; time += deltaTime; }
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, A = 97 }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Input fed by the player: the mouse (in screen pixels), its button 0 and keys.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; private set; }
        static Vector3 lastMouse;
        static bool held, down, up;
        static readonly HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>(), keysHeld = new HashSet<string>();

        /// <summary>
        /// Touches never happen here, and GetTouch answers any index with the mouse position
        /// instead of throwing for an index out of range, as Unity does.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch { position = mousePosition };
        /// <summary>
        /// Only mouse button 0 exists here, so buttons 1 and 2 always give false, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;

        public static float GetAxis(string axis) => axis == "Mouse X" ? (mousePosition.x - lastMouse.x) * 0.1f
            : axis == "Mouse Y" ? (mousePosition.y - lastMouse.y) * 0.1f : 0f;

        static string KeyName(KeyCode k) => k.ToString().ToLowerInvariant();
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(KeyName(key));
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(KeyName(key));
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
        public static bool GetKeyUp(string name) => keysUp.Contains(name);

        // The player's side.
        public static void SetMouse(Vector2 screenPixels) => mousePosition = new Vector3(screenPixels.x, screenPixels.y, 0);
        public static void PressMouse() { down = true; held = true; }
        public static void ReleaseMouse() { up = true; held = false; }
        public static void PressKey(string name) { keysDown.Add(name); keysHeld.Add(name); }
        public static void ReleaseKey(string name) { keysUp.Add(name); keysHeld.Remove(name); }

        internal static void EndFrame() { down = up = false; keysDown.Clear(); keysUp.Clear(); lastMouse = mousePosition; }
    }

    public static class Screen
    {
        /// <summary>
        /// These can be set here, unlike Unity, whose Screen.width and height are read-only.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, WindowsEditor = 7 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Portuguese = 28, Russian = 30,
        Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }

    public static class Application
    {
        /// <summary>Android, the game's own target; a test may set another.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        /// <summary>
        /// Settable here so that a test can change it, unlike Unity, where this path and the
        /// identifier are read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-save");
        public static string identifier { get; set; } = "com.garlarix.perfecttower";
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isQuitting { get; private set; }

        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "ja": return SystemLanguage.Japanese;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ru": return SystemLanguage.Russian;
                    case "es": return SystemLanguage.Spanish;
                    case "zh":
                        return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK")
                            ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void OpenURL(string url) => StandIn.Record("URL opened: " + url);
        /// <summary>
        /// Quit only raises the flag and records a notice, so frames go on running, unlike a Unity
        /// player, which closes.
        /// </summary>
        public static void Quit() { isQuitting = true; StandIn.Record("the game quit"); }
    }

    /// <summary>PlayerPrefs kept in a file in the save folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Where(l => l.Contains('\t')).ToDictionary(l => l.Substring(0, l.IndexOf('\t')), l => l.Substring(l.IndexOf('\t') + 1))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key, string def = "") => Values.TryGetValue(key, out var v) ? v : def;
        public static int GetInt(string key, int def = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : def;
        /// <summary>
        /// Line breaks in a value become spaces and every set writes the file at once, unlike
        /// Unity, which keeps the value as given and writes on Save or quit.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value.Replace('\n', ' '); Save(); }
        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Debug
    {
        /// <summary>Off by default so that the player's screen stays readable; the player can turn it on.</summary>
        public static bool logToConsole;
        public static readonly List<string> errors = new List<string>();
        public static void Log(object message) { if (logToConsole) Console.Error.WriteLine(message); }
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) { errors.Add(message?.ToString()); Console.Error.WriteLine("error: " + message); }
        public static void LogException(Exception e) { errors.Add(e.ToString()); Console.Error.WriteLine("exception: " + e); }
    }

    public static class Handheld
    {
        public static void Vibrate() => StandIn.Record("the phone vibrates");
    }

    /// <summary>
    /// The phone's Java bridge: records each call and answers with bridge objects. An object keeps
    /// the extras put on it, and starting a share chooser shows the share sheet with its text and image.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public readonly string className;
        public static readonly List<string> calls = new List<string>();
        /// <summary>The packages installed on the phone, besides this game.</summary>
        public static readonly HashSet<string> installedPackages = new HashSet<string>();
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        object value;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            calls.Add("new " + className + Args(args));
        }

        static string Args(object[] args) => "(" + string.Join(", ", (args ?? new object[0]).Select(a => a is AndroidJavaObject j ? j.className : a?.ToString())) + ")";

        public void Call(string method, params object[] args)
        {
            calls.Add(className + "." + method + Args(args));
            if (method == "startActivity" && args[0] is AndroidJavaObject chooser && chooser.value is AndroidJavaObject intent)
                StandIn.Record("share sheet: \"" + intent.Extra("EXTRA_TEXT") + "\" with the image " + ((intent.Extra("EXTRA_STREAM") as AndroidJavaObject)?.value ?? "none"));
        }

        object Extra(string key) => extras.TryGetValue(key, out var v) ? v : null;

        public void CallStatic(string method, params object[] args) => calls.Add(className + "." + method + Args(args));

        public T Call<T>(string method, params object[] args)
        {
            Call(method, args);
            if (method == "putExtra") extras[args[0]?.ToString() ?? ""] = args[1];
            if (method == "getLaunchIntentForPackage" && !installedPackages.Contains(args[0] as string)) return default;
            // Any result that is not a bridge object comes back as the type's default (0, false or
            // null), unlike Unity, which returns what the Java method returned.
            return method == "putExtra" || method == "setAction" || method == "setType" ? As<T>(this) : Answer<T>(method, null);
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            CallStatic(method, args);
            return Answer<T>(method, args.Length > 0 ? args[0] : null);
        }

        /// <summary>A static field: a constant's own name, or a bridge object.</summary>
        public T GetStatic<T>(string field)
        {
            calls.Add(className + "." + field);
            return typeof(T) == typeof(string) ? (T)(object)field : Answer<T>(field, null);
        }

        static T As<T>(AndroidJavaObject o) => typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)o : default;

        static T Answer<T>(string name, object value) => As<T>(new AndroidJavaClass(name) { value = value });

        /// <summary>
        /// Disposing releases nothing here, unlike Unity, which frees the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AudioClip : Object
    {
        public float length = 0.5f;
    }

    /// <summary>A clip "plays" for its length; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool mute;
        [NonSerialized] float startedAt = -1;
        /// <summary>
        /// Play time is measured on the scaled Time.time, so a timeScale other than 1 shortens or
        /// stretches a clip here, unlike Unity, whose audio keeps real time; volume and mute change
        /// nothing.
        /// </summary>
        public bool isPlaying => startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length);
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = -1;
    }

    public class GUI
    {
        /// <summary>
        /// Nothing is drawn and the button never reports a click, unlike Unity, which draws it and
        /// returns true on the frame it is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) => false;
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    /// <summary>No game service here: authentication answers false.</summary>
    public static class Social
    {
        class LocalUser : SocialPlatforms.ILocalUser
        {
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
        }

        public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
        public static void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
        public static void ShowLeaderboardUI() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Networking
{
    public static class UnityWebRequest { }
}

namespace UnityEngine
{
    /// <summary>Unity's JSON reading of [Serializable] classes by their fields.</summary>
    public static class JsonUtility
    {
        static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
    }
}
