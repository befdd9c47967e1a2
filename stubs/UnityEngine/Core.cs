// Stand-in for the Unity engine's services: Time, Screen, Input, Application, Debug, PlayerPrefs, Random, Mathf, scenes and capture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get; private set; }
        internal static float time { get; private set; }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            realtimeSinceStartup += seconds;
        }
        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = time = 0f;
        }
    }

    // A phone held upright.
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Input
    {
        /// <summary>
        /// The pointer is always at the origin and no mouse button is ever down, unlike Unity,
        /// which reports the real pointer.
        /// </summary>
        public static Vector3 mousePosition { get { return new Vector3(0f, 0f, 0f); } }
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return false; }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static bool runInBackground;
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only English, Korean and Japanese are recognised, and any other UI language
                // gives Unknown, unlike Unity, which names many more languages.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// This only sets Host.quitRequested; unlike Unity, the program keeps running.
        /// </summary>
        public static void Quit() { Host.quitRequested = true; }

        internal static void Raise(string message, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message, "", LogType.Log); }
        public static void LogWarning(object message) { Write(message, "", LogType.Warning); }
        public static void LogError(object message) { Write(message, "", LogType.Error); }
        internal static void LogException(Exception e)
        {
            Write(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
        }

        static void Write(object message, string stackTrace, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (stackTrace.Length > 0) Console.WriteLine(stackTrace);
            Application.Raise(text, stackTrace, type);
        }
    }

    // Kept in a file under persistentDataPath, one "i key=value" or "s key=value" line each.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.IndexOf('=');
                        string key = line.Substring(2, eq - 2), value = line.Substring(eq + 1);
                        values[key] = line[0] == 'i' ? int.Parse(value) : (object)value;
                    }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Each Set rewrites the whole file at once, unlike Unity, which writes to disk on Save
            // or when the application quits.
            File.WriteAllLines(FilePath, values.Select(kv => (kv.Value is int ? "i " : "s ") + kv.Key + "=" + kv.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteAll()
        {
            Values.Clear();
            if (File.Exists(FilePath)) File.Delete(FilePath);
        }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max is never returned here; Unity's float Range can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public const float Epsilon = float.Epsilon;
        public const float Infinity = float.PositiveInfinity;
        public static float Lerp(float a, float b, float t) { t = t < 0f ? 0f : t > 1f ? 1f : t; return a + (b - a) * t; }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
    }

    public static class Resources
    {
        /// <summary>
        /// Only live scene objects are returned, unlike Unity, which also returns loaded assets and
        /// hidden objects.
        /// </summary>
        public static Object[] FindObjectsOfTypeAll(Type type) { return Host.live.Where(type.IsInstanceOfType).ToArray(); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame { }

    // No renderer: a capture is a blank texture of the screen's size.
    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D(Screen.width, Screen.height); }
    }

    // No physics: a ray hits nothing.
    public class Camera : Behaviour
    {
        public static Camera main { get { return Host.live.OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
    }
    public struct Ray { }
    public struct RaycastHit
    {
        public Transform transform;
    }
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = default(RaycastHit); return false; }
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetRuntimeMemorySizeLong(Object o) { return o is Texture t ? (long)t.width * t.height * 4 : 0; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }
    public static class SceneManager
    {
        internal static string active = "Main";
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        /// <summary>
        /// This only records the name and no objects are destroyed or loaded, unlike Unity, which
        /// replaces the scene's objects.
        /// </summary>
        public static void LoadScene(string sceneName) { active = sceneName; Debug.Log("Scene loaded: " + sceneName); }
    }
}
