// Plain stand-in for the Unity engine and its Android plugin bridge: only the members that the
// game's scripts call. It draws nothing, plays no ad and pays nothing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps engine state in public static fields (prefs, logs, plugin calls and answers, the
    /// click, the scene name) that the host program and the tests set and read between steps.
    /// </summary>
    public class Object
    {
        public bool keptOnLoad;
        public string name;

        /// <summary>
        /// Only sets a flag; Unity keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => target.keptOnLoad = true;
    }

    public class Component : Object { public GameObject gameObject; }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) => this.name = name;

        public void SetActive(bool value) => activeSelf = value;

        // Runs the component's Awake, as Unity does.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new();

        public void SetBool(string key, bool value) => bools[key] = value;
        public bool GetBool(string key) => bools.TryGetValue(key, out var value) && value;
    }

    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public static class Debug
    {
        public static readonly List<string> Logs = new();

        public static void Log(object message) { Logs.Add(message.ToString()); Console.WriteLine(message); }
        public static void LogError(object message) => Log(message);
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string unityVersion = "stand-in";

        // Stops playing; the process goes on.
        public static void Quit() => isPlaying = false;
    }

    public static class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public static class Random
    {
        private static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    // Loads local files only: done when the file is there.
    public class WWW
    {
        public readonly bool isDone;
        public WWW(string url) => isDone = File.Exists(url);
    }

    public class Texture2D { }
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public enum TextAnchor { MiddleCenter }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
    }

    public static class GUI
    {
        public static Color color;
        // A click that the host places; the first button drawn over it reports it.
        public static (float x, float y)? click;

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            // Every call is logged, which Unity does not do, and the tests read these lines.
            Debug.Log("GUI.Button " + text);
            var hit = click is (float x, float y) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
            if (hit) click = null;
            return hit;
        }
    }

    /// <summary>
    /// A fixed width; Unity reports the current screen's width.
    /// </summary>
    public static class Screen { public static int width = 1280; }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new();

        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void DeleteAll() => ints.Clear();
    }

    // Logs and keeps each call; CallStatic<T> answers what the host set. It never calls back.
    public class AndroidJavaClass
    {
        public static readonly List<string> Calls = new();
        public static readonly Dictionary<string, object> Answers = new();
        private readonly string className;

        public AndroidJavaClass(string className) => this.className = className;

        public void CallStatic(string methodName, params object[] args)
        {
            var call = methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Debug.Log(className + "." + call);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return Answers.TryGetValue(methodName, out var answer) ? (T)answer : default;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string activeSceneName;

        /// <summary>
        /// Only records the name; Unity replaces the loaded scenes with the named one.
        /// </summary>
        public static void LoadScene(string sceneName) => activeSceneName = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }
}
