// Stand-in for UnityEngine's platform services: Debug, Application, PlayerPrefs (a file), SystemInfo, Screen,
// Input (set by the host), Handheld, JsonUtility (handed on to Newtonsoft.Json), LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese = 6, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41 }
    public enum TextureFormat { RGBA32 = 4, ARGB32 = 5, ASTC_RGBA_8x8 = 57 }
    public enum KeyCode { Escape = 27 }

    public static class Debug
    {
        static void Emit(LogType type, object message, string trace = "")
        {
            string text = message?.ToString() ?? "Null";
            Application.Raise(text, trace, type);
        }
        public static void Log(object m) => Emit(LogType.Log, m);
        public static void LogWarning(object m) => Emit(LogType.Warning, m);
        public static void LogWarningFormat(string f, params object[] a) => Emit(LogType.Warning, string.Format(f, a));
        public static void LogError(object m) => Emit(LogType.Error, m);
        public static void LogErrorFormat(string f, params object[] a) => Emit(LogType.Error, string.Format(f, a));
        public static void LogException(Exception e) => Emit(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace ?? "");
        public static void Assert(bool c, object m) { if (!c) Emit(LogType.Assert, m); }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Raise(string text, string trace, LogType type)
        {
            logMessageReceived?.Invoke(text, trace, type);
        }

        // Assets/ of the project: the host runs with the repository root as working directory.
        public static string dataPath = Path.GetFullPath("Assets");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        static string persistent;
        public static string persistentDataPath
        {
            get
            {
                // Unity's persistentDataPath is read-only and set by the platform; here it
                // defaults to a folder under the system temp path and can be set, which also drops
                // the cached PlayerPrefs.
                if (persistent == null) persistent = Path.Combine(Path.GetTempPath(), "bubble-persistent");
                Directory.CreateDirectory(persistent);
                return persistent;
            }
            set { persistent = value; PlayerPrefs.Reload(); }
        }
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string version = "1.0";
        public static string identifier = "com.example.bubble";
        public static string companyName = "DefaultCompany";
        public static string productName = "Bubble";
        public static SystemLanguage systemLanguage = SystemLanguage.ChineseSimplified;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool quitRequested;
        /// <summary>
        /// Does nothing here; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) { }
        /// <summary>
        /// Only sets quitRequested here; Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }
    }

    // Kept in a JSON file under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : null;
                    values = values ?? new Dictionary<string, object>();
                }
                return values;
            }
        }
        internal static void Reload() => values = null;
        public static bool HasKey(string k) => Values.ContainsKey(k);
        public static void DeleteKey(string k) => Values.Remove(k);
        public static void DeleteAll() => Values.Clear();
        public static void SetInt(string k, int v) => Values[k] = (long)v;
        public static void SetFloat(string k, float v) => Values[k] = (double)v;
        public static void SetString(string k, string v) => Values[k] = v;
        public static int GetInt(string k, int d = 0) => Values.TryGetValue(k, out object v) && v is long l ? (int)l : d;
        public static float GetFloat(string k, float d = 0f) => Values.TryGetValue(k, out object v) && v is double f ? (float)f : d;
        public static string GetString(string k, string d = "") => Values.TryGetValue(k, out object v) && v is string s ? s : d;
        /// <summary>
        /// Nothing reaches the file until Save is called, and Quit here does not call it, whereas
        /// Unity also writes prefs out when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
    }

    public static class SystemInfo
    {
        public static string operatingSystem = "Android OS 10 / API-29";
        public static string deviceModel = "Stand-in Phone";
        public static string deviceUniqueIdentifier = "00000000-stand-in-device";
        /// <summary>
        /// Gives a fixed answer here, where Unity asks the device's graphics hardware.
        /// </summary>
        public static bool SupportsTextureFormat(TextureFormat f) => f != TextureFormat.ASTC_RGBA_8x8;
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        public static int width = 720, height = 1280;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
    }

    public struct Touch
    {
        public int fingerId;
    }

    // Input is set by the host (the example or a test); a press counts as "down" in the next frame only.
    public static class Input
    {
        static readonly HashSet<KeyCode> downNext = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDownNext, mouseUpNext, mouseDown, mouseUp;
        static readonly List<Touch> touchList = new List<Touch>();
        public static Vector3 mousePosition;

        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed && !mouseHeld) mouseDownNext = true;
            if (!pressed && mouseHeld) mouseUpNext = true;
            mouseHeld = pressed;
        }
        public static void PressKey(KeyCode k) => downNext.Add(k);
        internal static void BeginFrame()
        {
            mouseDown = mouseDownNext; mouseUp = mouseUpNext; mouseDownNext = mouseUpNext = false;
            down = new HashSet<KeyCode>(downNext); downNext.Clear();
        }

        /// <summary>
        /// Only button 0 is tracked; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int b) => b == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int b) => b == 0 && mouseDown;
        public static bool GetMouseButtonUp(int b) => b == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int i) => touchList[i];
        public static void SetTouches(params Touch[] t) { touchList.Clear(); touchList.AddRange(t); }
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which starts the platform's activity indicator on iOS
        /// and Android.
        /// </summary>
        public static void StartActivityIndicator() { }
    }

    public static class JsonUtility
    {
        // Like Unity: public fields and [SerializeField] private ones; dictionaries and properties are skipped.
        class FieldsOnly : DefaultContractResolver
        {
            protected override List<System.Reflection.MemberInfo> GetSerializableMembers(Type t) =>
                t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                 .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized
                     && !(f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                     && (!f.FieldType.IsClass || f.FieldType == typeof(string) || f.FieldType.IsArray || f.FieldType.IsSerializable || f.FieldType.IsGenericType))
                 .Cast<System.Reflection.MemberInfo>().ToList();
            protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo m, MemberSerialization ms)
            {
                var p = base.CreateProperty(m, ms);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        /// <summary>
        /// Errors are marked handled, so malformed JSON or a mismatched value is skipped instead of
        /// thrown; Unity's FromJson throws an ArgumentException on invalid JSON.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            Error = (s, e) => e.ErrorContext.Handled = true,
        };
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
        public static void FromJsonOverwrite(string json, object o) => JsonConvert.PopulateObject(json, o, settings);
        public static string ToJson(object o) => JsonConvert.SerializeObject(o, settings);
    }

    [Serializable]
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string n) { int i = Array.IndexOf(names, n); return i >= 0 ? i : -1; }
    }
}
