// Stand-in for the Unity engine's static services (not the real UnityEngine): Time, Input fed by
// the host, PlayerPrefs kept in memory for the run, Debug, Application, Screen, Resources and
// scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        internal static float frameDelta;
        internal static bool inFixed;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
        internal static void Reset() { time = 0; frameCount = 0; frameDelta = 0; timeScale = 1; inFixed = false; }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only these three key codes exist here; Unity's KeyCode has many more and gives Backspace
        /// and Escape these same values.
        /// </summary>
        None = 0, Backspace = 8, Escape = 27
    }

    public static class Input
    {
        static readonly bool[] down = new bool[3];
        static readonly bool[] held = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        // Host side: a button pressed this frame (held while pressed), a key down this frame.
        public static void PressMouse(int button) { down[button] = true; held[button] = true; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        // A held button is released only once a fixed step has seen it (FixedUpdate reads it too).
        internal static void EndFrame(bool fixedStepRan)
        {
            for (int i = 0; i < down.Length; i++) { down[i] = false; held[i] = held[i] && !fixedStepRan; }
            keysDown.Clear();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key ?? "", out v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key ?? "", out v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        // Host side: the saved value as text ("" when missing).
        public static string Show(string key)
        {
            object v;
            if (!values.TryGetValue(key, out v)) return "";
            return v.ToString();
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Only writes a "log: " line through Engine.Output, where Unity writes to its console.
        /// </summary>
        public static void Log(object message) { Engine.Output("log: " + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, writable fields here; Unity's width and height are read-only properties giving
        /// the current screen size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) { Engine.LoadScene(name); }
        public static void LoadLevel(int index) { Engine.LoadScene(index); }
        /// <summary>
        /// Only prints a "url: " line, where Unity opens the address in the default browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Output("url: " + url); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path); }
        public static T Load<T>(string path) where T : Object
        {
            Object o = Engine.LoadResource(path);
            if (o is T t) return t;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent<T>();
            return null;
        }
    }

    // The Android activity stand-in: every call prints a line; the activity answers only
    // ContactUsControl (as the host set it). Its results come back through the host's `send`.
    public class AndroidJavaObject
    {
        internal AndroidJavaObject() { }

        public void Call(string methodName, params object[] args) { Print(methodName, args); }
        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            if (methodName == "ContactUsControl" && typeof(T) == typeof(bool)) return (T)(object)Engine.ContactUsControl;
            return default(T);
        }
        static void Print(string methodName, object[] args)
        {
            List<string> parts = new List<string>();
            foreach (object a in args) parts.Add(a is bool b ? (b ? "true" : "false") : Convert.ToString(a, CultureInfo.InvariantCulture));
            Engine.Output("activity: " + methodName + "(" + string.Join(", ", parts) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject();
            // Any other class or field gives the default here, where Unity reads the real Java
            // static field.
            return default(T);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
