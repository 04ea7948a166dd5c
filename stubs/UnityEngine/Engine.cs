// Stand-in for the Unity engine (UnityEngine): time, input, logging, the application, saved prefs,
// resources, JSON, web requests, sound, particles and the other plain engine types the scripts use.
// WWW sends every request through the WWW_PROXY setting (loopback unless set); an https address goes
// to it as a plain http request for the same host, path and query, so a local listener can answer it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { Escape, Menu }
    public enum TouchPhase { Began, Ended }
    public struct Touch { public TouchPhase phase; }

    /// <summary>Set by the start program; the button-up and key-down flags last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool mouseHeld;
        static bool mouseUp;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        /// <summary>
        /// This is always empty, unlike Unity, which lists the current frame's touches; only the
        /// mouse gives input here.
        /// </summary>
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static void Release() { mouseHeld = false; mouseUp = true; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        internal static void EndFrame() { mouseUp = false; keysDown.Clear(); }
        internal static void Clear() { EndFrame(); mouseHeld = false; mousePosition = Vector3.zero; }
    }

    /// <summary>Screen and world are one to one.</summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();
        /// <summary>
        /// The point is returned unchanged, unlike Unity, which converts it through the camera's
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool quiet;
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            if (!quiet || type != LogType.Log) Console.Error.WriteLine(type + ": " + text);
            Application.Raise(text, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static readonly List<string> openedURLs = new List<string>();
        public static string version { get; } = typeof(Application).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
        internal static void Raise(string text, LogType type) { logMessageReceived?.Invoke(text, string.Empty, type); }
        internal static void ClearLog() { logMessageReceived = null; }
        public static void Quit() { Host.quitRequested = true; }
        /// <summary>Records the URL; nothing is opened.</summary>
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL: " + url); }
        public static void LoadLevel(string name) { Host.LoadScene(name); }
    }

    public enum SleepTimeout { NeverSleep = -1 }
    public static class Screen
    {
        public static SleepTimeout sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static string deviceModel { get { return Environment.MachineName + " " + RuntimeInformation.OSArchitecture; } }
        /// <summary>
        /// These are fixed values, unlike Unity, which reports the real graphics device.
        /// </summary>
        public static string graphicsDeviceVendor { get { return "none"; } }
        public static string graphicsDeviceName { get { return "none"; } }
    }

    /// <summary>Kept in a JSON file, written on every change, so values survive a restart.</summary>
    public static class PlayerPrefs
    {
        static string _path;
        static Dictionary<string, JsonElement> values;
        public static string path
        {
            get { return _path ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json"); }
            set { _path = value; values = null; }
        }
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }
        static bool TryGet(string key, JsonValueKind kind, out JsonElement e) { return Values.TryGetValue(key, out e) && e.ValueKind == kind; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return TryGet(key, JsonValueKind.Number, out JsonElement e) && e.TryGetInt32(out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return TryGet(key, JsonValueKind.Number, out JsonElement e) ? e.GetSingle() : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return TryGet(key, JsonValueKind.String, out JsonElement e) ? e.GetString() : defaultValue; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() { return text; }
    }

    /// <summary>Loads Resources/&lt;name&gt;.txt beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string name)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = name } : null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    /// <summary>A real GET, always through the proxy named by the WWW_PROXY setting (a loopback
    /// address unless set), so no request leaves this machine; https goes as plain http.</summary>
    public class WWW
    {
        public const string ProxySetting = "WWW_PROXY";
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
        readonly Task task;
        public string error { get; private set; }
        public string text { get; private set; } = string.Empty;
        public bool isDone { get { return task.IsCompleted; } }

        public WWW(string url)
        {
            task = Fetch(Client(), url.StartsWith("https://") ? "http://" + url.Substring(8) : url);
        }

        static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable(ProxySetting) ?? "http://127.0.0.1:9";
            lock (clients)
            {
                if (!clients.TryGetValue(proxy, out HttpClient client))
                {
                    var handler = new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true };
                    clients[proxy] = client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
                }
                return client;
            }
        }

        async Task Fetch(HttpClient client, string url)
        {
            try
            {
                using HttpResponseMessage response = await client.GetAsync(url);
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public class GUIStyle { }

    /// <summary>Blank placeholder art with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        /// <summary>
        /// Nothing is played and isPlaying is left as it was, unlike Unity, which plays the clip
        /// once.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        public EmissionModule emission { get { return new EmissionModule(this); } }
        /// <summary>
        /// Play and Stop do nothing here, unlike Unity, where they start and stop emitting
        /// particles.
        /// </summary>
        public void Play() { }
        public void Stop() { }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public float rateOverTime { get { return system.emissionRate; } set { system.emissionRate = value; } }
        }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Present so that the scripts' using directive resolves.</summary>
    internal static class NamespaceMarker { }
}
