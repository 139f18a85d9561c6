// Stand-in for Unity's value types, clock, input, prefs, application and media components
// (Vector2/3, Quaternion, Color, Mathf, Random, Time, Input, PlayerPrefs, Application, Debug, Sprite,
// AudioSource, Animator, Animation, ParticleSystem, Canvas, AndroidJavaClass/Object).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EngineHost;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            if (m <= maxDistanceDelta || m == 0f) return target;
            return current + d / m * maxDistanceDelta;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    /// <summary>
    /// Keeps only the Euler angles it is given and does no rotation math, unlike Unity's
    /// Quaternion, which stores x, y, z and w.
    /// </summary>
    public struct Quaternion
    {
        Vector3 euler;
        public static Quaternion identity { get { return new Quaternion(); } }
        public Vector3 eulerAngles { get { return euler; } set { euler = value; } }
        public static Quaternion Euler(Vector3 e) { return new Quaternion { euler = e }; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
    }

    public static class Random
    {
        /// <summary>
        /// Draws from System.Random, so a seed gives other numbers than Unity's generator gives for
        /// the same seed.
        /// </summary>
        static System.Random rng = new System.Random();
        /// <summary>Tests seed the engine's dice here to replay a game.</summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// Never returns max here, because NextDouble stays below 1, while Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step set by the runner, where Unity gives the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return Runner.Step; } }
        public static float time { get { return Runner.time; } }
        public static int frameCount { get { return Runner.frame; } }
    }

    public enum KeyCode { None, Escape, Return, Space, Backspace }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Runner.keysDown.Contains(key); }
    }

    public static class Debug
    {
        public static bool Verbose = Environment.GetEnvironmentVariable("LUDO_LOG") == "1";
        /// <summary>
        /// Prints to standard error only when LUDO_LOG is 1, while Unity always logs.
        /// </summary>
        public static void Log(object message) { if (Verbose) Console.Error.WriteLine("log: " + message); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        /// <summary>
        /// Every setter rewrites the whole table to the runner's file at once, one tab-separated
        /// key and value per line, and writes nothing while no file is set; Unity writes prefs to
        /// disk on Save or on quit.
        /// </summary>
        public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
        public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
        internal static void Clear() { values.Clear(); }

        public static void Save()
        {
            if (Runner.PrefsFile == null) return;
            File.WriteAllLines(Runner.PrefsFile, values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
        }

        /// <summary>The player reads the saved prefs back at start, so a restart keeps the login.</summary>
        public static void LoadFrom(string file)
        {
            Runner.PrefsFile = file;
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
            }
        }
    }


    public static class Screen
    {
        public static int sleepTimeout;
    }
    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string version = "1.0";
        /// <summary>
        /// Always false here; OpenURL and Quit only record a report, where Unity opens the link or
        /// ends the app.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static void OpenURL(string url) { Runner.Report("OpenURL: " + url); }
        public static void Quit() { Runner.Report("Quit"); }
    }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture
    {
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// Ignores rect and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture?.name }; }
    }
    public class AudioClip : Object { }
    public class Material : Object { }
    public class Font : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Play and both PlayOneShot overloads play nothing here.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        /// <summary>
        /// Triggers pile up in a list that nothing consumes, unlike Unity, where a transition
        /// resets them.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    /// <summary>Android's Java bridge: records what was asked (the share intent) instead of calling Java.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public readonly string className;
        public readonly List<string> calls = new List<string>();
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string method, params object[] args) { Record(method, args); }
        /// <summary>
        /// Records the call instead of reaching Java; asking for an AndroidJavaObject back gives
        /// this same object, and any other type gives the default.
        /// </summary>
        public T Call<T>(string method, params object[] args)
        {
            Record(method, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)this : default(T);
        }
        public T GetStatic<T>(string field)
        {
            if (typeof(T) == typeof(string)) return (T)(object)(className + "." + field);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + field) : default(T);
        }
        public T CallStatic<T>(string method, params object[] args)
        {
            Record(method, args);
            if (method == "createChooser" && args.Length > 0 && args[0] is AndroidJavaObject intent)
            {
                intent.calls.Add("chooser " + string.Join(",", args.Skip(1)));
                return (T)(object)intent;
            }
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(method) : default(T);
        }
        public void CallStatic(string method, params object[] args) { Record(method, args); }
        void Record(string method, object[] args)
        {
            calls.Add(method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.className : Convert.ToString(a))) + ")");
            if (method == "startActivity")
                foreach (object a in args) if (a is AndroidJavaObject j && j != this) Runner.Report("share: " + string.Join(" | ", j.calls));
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
