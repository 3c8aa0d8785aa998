// Stand-in for the Unity engine's device side: input set by the host, screen size and data path
// from settings, PlayerPrefs in a file, Debug on standard error, JsonUtility, quality levels,
// WWW (no network: a Facebook profile picture of an id the Facebook stand-in gave out is a blank
// 50x50 picture, every other address ends in an error) and the Android classes (they log each call).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    /// <summary>
    /// Engine device services as the host and settings supply them, with keys pressed in a frame
    /// reported until Input.EndFrame clears them.
    /// </summary>
    public enum KeyCode { None, Space, Escape, UpArrow, DownArrow }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Input as the host sets it between frames.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();
        static bool mouseHeld;
        public static Vector3 mousePosition { get; private set; }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key)) pressed.Add(key);
            if (!down) held.Remove(key);
        }
        public static void SetMouse(Vector3 position, bool down) { mousePosition = position; mouseHeld = down; }
        public static void SetTouch(Vector2? position)
        {
            touches.Clear();
            if (position.HasValue) touches.Add(new Touch { position = position.Value });
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        /// <summary>
        /// Only "Fire1" is mapped, to the mouse button; any other name gives false here, whereas
        /// Unity reports an error for a button that is not set up.
        /// </summary>
        public static bool GetButton(string buttonName) { return buttonName == "Fire1" && mouseHeld; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void EndFrame() { pressed.Clear(); }
        internal static void Reset() { held.Clear(); pressed.Clear(); touches.Clear(); mouseHeld = false; mousePosition = Vector3.zero; }
    }

    /// <summary>Screen size from the settings SCREEN_WIDTH and SCREEN_HEIGHT (default 1080x1920).</summary>
    public static class Screen
    {
        public static int width { get { return Setting("SCREEN_WIDTH", 1080); } }
        public static int height { get { return Setting("SCREEN_HEIGHT", 1920); } }
        static int Setting(string name, int fallback)
        {
            return int.TryParse(Environment.GetEnvironmentVariable(name), out int v) ? v : fallback;
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Fixed to false here; Unity gives true when running in the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        /// <summary>UNITY_PERSISTENT_DATA_PATH, or the folder "data" under the working folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
    }

    /// <summary>Kept as JSON in prefs.json in the data folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string File { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }
        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, int>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, int>();
                return values;
            }
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
        /// <summary>
        /// Writes the file on every SetInt; Unity keeps changes in memory until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }
        internal static void Reload() { values = null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            // System.Text.Json also writes public properties and skips private SerializeField
            // fields, unlike Unity's JsonUtility, which serialises fields only.
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class QualitySettings
    {
        static int level;
        /// <summary>
        /// Only stores the index; the second argument is ignored here, and no settings change as
        /// they do in Unity.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    /// <summary>No network here: every download ends with an error on a later frame.</summary>
    public class WWW
    {
        readonly int startFrame;
        readonly bool answered;
        public WWW(string url)
        {
            startFrame = Engine.frameCount;
            Match picture = Regex.Match(url, @"^http://graph\.facebook\.com/([^/]+)/picture\?width=50&height=50$");
            answered = picture.Success && Facebook.Unity.AccessToken.GaveOut(picture.Groups[1].Value);
        }
        public bool isDone { get { return Engine.frameCount > startFrame; } }
        public string error { get { return isDone && !answered ? "Cannot resolve destination host" : null; } }
        public Texture2D texture { get { return new Texture2D(50, 50); } }
    }

    /// <summary>The Android device: each call is logged and answers an object that takes more calls.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Debug.Log("Android: new " + className + Join(args)); }
        protected AndroidJavaObject(string className, bool quiet) { this.className = className; }
        static string Join(object[] args) { return "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")"; }

        public void Call(string methodName, params object[] args) { Debug.Log("Android: " + className + "." + methodName + Join(args)); }
        public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return Answer<T>(className + "." + methodName + "()"); }
        public T CallStatic<T>(string methodName, params object[] args) { Call(methodName, args); return Answer<T>(className + "." + methodName + "()"); }
        public T GetStatic<T>(string fieldName) { return Answer<T>(className + "." + fieldName); }

        static T Answer<T>(string name)
        {
            if (typeof(T) == typeof(string)) return (T)(object)name;
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(name, true);
            return default(T);
        }
        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
