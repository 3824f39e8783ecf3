// Stand-in for Unity's scene loading: scenes are builders the host registers by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int framesLeft;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
        public int priority;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string name => SceneManager.NameOf(handle);
        public int buildIndex => SceneManager.IndexOf(name);
        public bool isLoaded => SceneManager.loaded.ContainsKey(handle);
        public bool IsValid() => handle > 0;
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> builders = new List<(string, Action)>();
        internal static readonly Dictionary<int, string> loaded = new Dictionary<int, string>();
        static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();
        static int nextHandle = 1;
        internal static int ActiveHandle;
        /// <summary>Told of each load that has no builder (the host prints it).</summary>
        public static Action<string> Missing = n => Console.WriteLine("scene " + n + " has no builder yet");

        /// <summary>Registers a scene builder; the order of registration is the build index.</summary>
        public static void Register(string name, Action build) => builders.Add((name, build));
        public static bool Has(string name) => builders.Any(b => b.name == name);
        internal static string NameOf(int handle) => loaded.TryGetValue(handle, out var n) ? n : "";
        internal static int IndexOf(string name) => builders.FindIndex(b => b.name == name);
        public static int sceneCount => loaded.Count;
        public static Scene GetActiveScene() => new Scene(ActiveHandle);
        public static Scene GetSceneAt(int i) => new Scene(loaded.Keys.ElementAt(i));
        public static IEnumerable<string> LoadedNames => loaded.Values.ToList();

        public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
        public static void LoadScene(int index) => LoadScene(builders[index].name);
        public static void LoadScene(string name, LoadSceneMode mode) => pending.Add((name, mode, null));
        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(name, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int index) => LoadSceneAsync(builders[index].name);
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            // Finishes on a fixed count of processed frames, with progress rising 0.225 per frame
            // up to 0.9, unlike Unity, whose progress follows the real load.
            var op = new AsyncOperation { framesLeft = 5 };
            pending.Add((name, mode, op));
            return op;
        }

        /// <summary>Builds a scene now (the host's first scene).</summary>
        public static void LoadNow(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var b = builders.FirstOrDefault(x => x.name == name);
            if (b.build == null) { Missing(name); return; }
            if (mode == LoadSceneMode.Single)
            {
                Engine.UnloadScene();
                foreach (var h in loaded.Keys.ToList()) if (!Engine.AllObjects().Any(g => g.sceneHandle == h)) loaded.Remove(h);
                Time.levelLoadTime = Time.time;
            }
            int handle = nextHandle++;
            loaded[handle] = name;
            int before = ActiveHandle;
            ActiveHandle = handle;
            Engine.BeginBuild();
            try { b.build(); }
            finally
            {
                if (mode == LoadSceneMode.Additive) ActiveHandle = before == 0 ? handle : before;
                Engine.EndBuild();
            }
        }

        internal static void ProcessPending()
        {
            foreach (var p in pending.ToList())
            {
                if (p.op != null)
                {
                    if (p.op.framesLeft > 1) { p.op.framesLeft--; p.op.progress = Math.Min(0.9f, p.op.progress + 0.225f); continue; }
                    p.op.progress = 0.9f;
                    if (!p.op.allowSceneActivation) continue;
                }
                pending.Remove(p);
                // A scene with no builder still ends with a finished operation, unlike Unity,
                // which logs an error and returns no operation for a scene not in the build.
                if (!Has(p.name)) { Missing(p.name); if (p.op != null) { p.op.progress = 1; p.op.isDone = true; } continue; }
                LoadNow(p.name, p.mode);
                if (p.op != null) { p.op.progress = 1; p.op.isDone = true; }
            }
        }

        internal static void Reset()
        {
            builders.Clear(); loaded.Clear(); pending.Clear(); nextHandle = 1; ActiveHandle = 0;
        }
    }
}
