// Stand-ins for Unity's Time, Input, Debug, Application, Screen, PlayerPrefs, Resources and
// small asset types. Input is fed by the host; PlayerPrefs lives in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A public writable field here, unlike Unity's read-only deltaTime; it is overwritten by
        /// each BeginFrame.
        /// </summary>
        public static float deltaTime;
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Advances only when the host starts a frame, so it stays fixed within a frame, unlike
        /// Unity, where it keeps counting real time.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        internal static float levelLoadTime;
        public static int frameCount { get; private set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        internal static void BeginFrame(float dt)
        {
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime; frameCount++;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = levelLoadTime = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
    }

    public enum KeyCode { None, Escape, Space, Return, A, D, S, W, J, K, L, P, UpArrow, DownArrow, LeftArrow, RightArrow, Keypad1, Keypad2 }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<string> up = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly HashSet<string> releaseNext = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
        public static Vector3 mousePosition;

        /// <summary>Host: press a key or button (held until Release).</summary>
        public static void Press(string name) { if (held.Add(name)) down.Add(name); }
        public static void Release(string name) { if (held.Remove(name)) up.Add(name); }
        /// <summary>Host: a key or button down for one frame.</summary>
        public static void Tap(string name) { Press(name); releaseNext.Add(name); }
        public static void SetAxis(string name, float v) => axes[name] = v;
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            foreach (var k in releaseNext.ToList()) if (held.Remove(k)) up.Add(k);
            releaseNext.Clear();
        }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); releaseNext.Clear(); axes.Clear(); mousePosition = Vector3.zero; }

        public static bool GetKey(KeyCode k) => held.Contains(k.ToString());
        public static bool GetKeyDown(KeyCode k) => down.Contains(k.ToString());
        public static bool GetKeyUp(KeyCode k) => up.Contains(k.ToString());
        public static bool GetKey(string k) => held.Contains(k);
        public static bool GetKeyDown(string k) => down.Contains(k);
        public static bool GetButton(string b) => held.Contains(b);
        public static bool GetButtonDown(string b) => down.Contains(b);
        public static bool GetButtonUp(string b) => up.Contains(b);
        public static bool GetMouseButton(int i) => held.Contains("Mouse" + i);
        public static bool GetMouseButtonDown(int i) => down.Contains("Mouse" + i);
        public static bool GetMouseButtonUp(int i) => up.Contains("Mouse" + i);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        /// <summary>
        /// GetAxis returns the host's value as set, with no smoothing, and this gives its sign, so
        /// the result is -1, 0 or 1.
        /// </summary>
        public static float GetAxisRaw(string name) => Mathf.Sign(GetAxis(name)) * (GetAxis(name) == 0 ? 0 : 1);
    }

    public interface ILogger { bool logEnabled { get; set; } }

    public static class Debug
    {
        class Logger : ILogger { public bool logEnabled { get; set; } = true; }
        public static ILogger logger { get; } = new Logger();
        /// <summary>Lines logged; the host prints them when Verbose is set.</summary>
        public static bool Verbose;
        public static readonly List<string> Lines = new List<string>();
        static void Write(string kind, object m)
        {
            // Errors are still recorded and printed when logEnabled is false, unlike Unity, where
            // turning it off suppresses every message.
            if (!logger.logEnabled && kind != "Error") return;
            string line = kind + ": " + m;
            Lines.Add(line);
            if (Lines.Count > 1000) Lines.RemoveAt(0);
            if (Verbose || kind == "Error") Console.Error.WriteLine(line);
        }
        public static void Log(object m) => Write("Log", m);
        public static void LogWarning(object m) => Write("Warning", m);
        public static void LogError(object m) => Write("Error", m);
        public static void LogException(Exception e) => Engine.LogException(e);
        /// <summary>
        /// These draw nothing in this stub, unlike Unity, which draws lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, WindowsPlayer, OSXEditor }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whatever the host runs on, unlike Unity, which reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate = 60;
        public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "data");
        public static string dataPath => AppContext.BaseDirectory;
        public static bool isPlaying => true;
        /// <summary>
        /// Only sets QuitRequested for the host to read, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() => QuitRequested = true;
        public static bool QuitRequested;
        /// <summary>
        /// Only logs the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                values = new Dictionary<string, string>();
                loadedFrom = FilePath;
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => Escape(kv.Key) + "\t" + Escape(kv.Value)));
        }
        static bool dirty;
        static void Set(string k, string v) { Values[k] = v; dirty = true; }
        /// <summary>Written at the end of each frame, as the host runs them.</summary>
        internal static void Flush() { if (dirty) { dirty = false; Save(); } }
        public static void SetInt(string k, int v) => Set(k, "i" + v);
        public static void SetFloat(string k, float v) => Set(k, "f" + v.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string k, string v) => Set(k, "s" + v);
        public static int GetInt(string k, int def = 0) => Values.TryGetValue(k, out var v) && v.StartsWith("i") && int.TryParse(v.Substring(1), out int r) ? r : def;
        public static float GetFloat(string k, float def = 0) => Values.TryGetValue(k, out var v) && v.StartsWith("f") ? float.Parse(v.Substring(1), System.Globalization.CultureInfo.InvariantCulture) : def;
        public static string GetString(string k, string def = "") => Values.TryGetValue(k, out var v) && v.StartsWith("s") ? v.Substring(1) : def;
        public static bool HasKey(string k) => Values.ContainsKey(k);
        public static void DeleteKey(string k) { Values.Remove(k); dirty = true; }
        public static void DeleteAll() { Values.Clear(); dirty = true; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type t) { var o = (ScriptableObject)Activator.CreateInstance(t); o.name = t.Name; return o; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        /// <summary>
        /// UTF-8 encodes the stored text, unlike Unity, which returns the asset file's raw bytes.
        /// </summary>
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
    }

    /// <summary>A picture: no pixels here, a blank placeholder with the name it was asked for.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public static class Resources
    {
        /// <summary>Folder of text resources (src/Data as copied to the output).</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Data");
        /// <summary>Objects a scene builder registers under a Resources path (prefabs).</summary>
        public static readonly Dictionary<string, Object> Registered = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (Registered.TryGetValue(path, out var o) && type.IsInstanceOfType(o)) return o;
            // A sprite or clip is made for any path, even one that exists nowhere, unlike Unity,
            // which returns null for a missing resource.
            if (type == typeof(Sprite)) return new Sprite(Path.GetFileName(path));
            if (type == typeof(AudioClip)) return new AudioClip(Path.GetFileName(path), 1f);
            if (type == typeof(TextAsset) || type == typeof(Object))
                foreach (var ext in new[] { ".txt", ".json", ".bytes", "" })
                {
                    string f = Path.Combine(Root, path + ext);
                    if (File.Exists(f)) return new TextAsset(File.ReadAllText(f));
                }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspectorAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeFieldAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenuAttribute : Attribute { public AddComponentMenuAttribute(string m) { } }
    [AttributeUsage(AttributeTargets.Class)] public class RequireComponentAttribute : Attribute { public RequireComponentAttribute(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditModeAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponentAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string menuName, fileName; }
}
