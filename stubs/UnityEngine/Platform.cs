// Stand-in for the Unity engine's platform services (Time, Input, Application, PlayerPrefs, SystemInfo, Debug, WWW, AndroidJavaClass), written for this project's scripts. The device is an Android phone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    // A frame lasts 1/Application.targetFrameRate s (the device plays at its target rate), 1/60 s when none is set.
    public static class Time
    {
        internal static float step => Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60f;
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float deltaTime => step;
        /// <summary>
        /// This is the same fixed step as deltaTime, unlike Unity, which smooths the measured frame
        /// times.
        /// </summary>
        public static float smoothDeltaTime => step;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    // Fed by the player: one finger, mirrored by mouse button 0.
    public static class Input
    {
        static Touch[] current = new Touch[0];
        static bool held, down, up;
        static Vector3 mouse;
        /// <summary>
        /// Unlike Unity, where this is read-only and comes from the device's sensor, the host can
        /// set it here; it starts as a phone lying flat, screen up.
        /// </summary>
        public static Vector3 acceleration { get; set; } = new Vector3(0, 0, -1);
        public static Touch[] touches => (Touch[])current.Clone();
        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        internal static void Apply(Vector2? touch)
        {
            // When the finger lifts, the touch list becomes empty at once, so no touch is ever
            // reported in the Ended or Canceled phase, unlike Unity, which reports the last frame
            // of a touch as Ended.
            if (touch is Vector2 p)
            {
                Vector2 last = mouse;
                var phase = !held ? TouchPhase.Began : p == last ? TouchPhase.Stationary : TouchPhase.Moved;
                current = new[] { new Touch { position = p, phase = phase } };
                down = !held;
                held = true;
                mouse = p;
            }
            else { current = new Touch[0]; up = held; held = false; }
        }
        internal static void EndFrame() => down = up = false;
        internal static void Reset() { current = new Touch[0]; held = down = up = false; mouse = Vector3.zero; acceleration = new Vector3(0, 0, -1); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        static readonly string[] isoCodes =
        {
            "af", "ar", "eu", "be", "bg", "ca", "zh", "cs", "da", "nl", "en", "et", "fo", "fi", "fr", "de", "el", "he", "hu", "is",
            "id", "it", "ja", "ko", "lv", "lt", "no", "pl", "pt", "ro", "ru", "sh", "sk", "sl", "es", "sv", "th", "tr", "uk", "vi"
        };
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static int targetFrameRate = -1;
        // From the process's UI culture (LANG).
        public static SystemLanguage systemLanguage
        {
            get
            {
                string iso = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                if (iso == "nb" || iso == "nn") iso = "no";
                int i = Array.IndexOf(isoCodes, iso);
                return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
            }
        }
        public static string persistentDataPath => Path.GetFullPath(Player.dataFolder);
        /// <summary>
        /// Unlike Unity, which hands the URL to the device's browser, nothing is opened here and
        /// the URL is only printed.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
        /// <summary>
        /// Unlike Unity, no image file is written; only the file name is printed.
        /// </summary>
        public static void CaptureScreenshot(string filename) => Console.Out.WriteLine("CaptureScreenshot: " + filename);
        /// <summary>
        /// Unlike Unity, the process keeps running: Player.Quit sends OnApplicationQuit and sets
        /// the flag that stops Player.Wait.
        /// </summary>
        public static void Quit() => Player.Quit();
    }

    public static class SystemInfo
    {
        public static string deviceModel => Player.deviceModel;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
    }

    // Kept in memory and written to prefs.json in the player's data folder on each Set.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Player.dataFolder, "prefs.json");

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll() { values.Clear(); Save(); }

        static void Set(string key, object value) { values[key] = value; Save(); }

        // File layout: {"int":{...},"string":{...}}.
        public static void Save()
        {
            Directory.CreateDirectory(Player.dataFolder);
            var doc = new Dictionary<string, Dictionary<string, object>>
            {
                ["int"] = values.Where(p => p.Value is int).ToDictionary(p => p.Key, p => p.Value),
                ["string"] = values.Where(p => p.Value is string).ToDictionary(p => p.Key, p => p.Value),
            };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(doc));
        }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
            foreach (var kind in doc.RootElement.EnumerateObject())
                foreach (var p in kind.Value.EnumerateObject())
                    values[p.Name] = kind.Name == "int" ? p.Value.GetInt32() : (object)p.Value.GetString();
        }
    }

    // A real, blocking HTTP GET made in the constructor (through http_proxy when set), so it is done at once.
    public class WWW
    {
        public string url { get; }
        public string text { get; } = "";
        public string error { get; }
        public bool isDone { get; }

        public WWW(string url)
        {
            this.url = url;
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            var handler = string.IsNullOrEmpty(proxy) ? new HttpClientHandler() : new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true };
            try
            {
                using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
                using var response = client.GetAsync(url).GetAwaiter().GetResult();
                if (response.IsSuccessStatusCode) text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                else error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
            isDone = true;
        }

        /// <summary>
        /// Spaces come out as %20 here, whereas Unity's EscapeURL writes them as +.
        /// </summary>
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }

    // Java calls are not made: each prints what it was asked and answers a new object or a default value.
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        string Describe(string call, string method, object[] args, Type t = null) =>
            GetType().Name + "(" + className + ")." + call + (t == null ? "" : "<" + t.Name + ">") + "(" + string.Join(", ", new object[] { method }.Concat(args)) + ")";
        T Answer<T>(string call, string method, object[] args)
        {
            Console.Out.WriteLine(Describe(call, method, args, typeof(T)));
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + method) : default;
        }

        public void Call(string methodName, params object[] args) => Console.Out.WriteLine(Describe("Call", methodName, args));
        public T Call<T>(string methodName, params object[] args) => Answer<T>("Call", methodName, args);
        public void CallStatic(string methodName, params object[] args) => Console.Out.WriteLine(Describe("CallStatic", methodName, args));
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>("CallStatic", methodName, args);
        public T GetStatic<T>(string fieldName) => Answer<T>("GetStatic", fieldName, new object[0]);
        public void SetStatic<T>(string fieldName, T value) => Console.Out.WriteLine(Describe("SetStatic", fieldName, new object[] { value }, typeof(T)));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
