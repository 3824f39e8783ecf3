// Stand-in for Unity's player loop: object registry, life cycle in Unity's order, coroutines,
// Invoke, end-of-frame destruction, Instantiate. The host calls Engine.Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static int building;
        /// <summary>Objects made while this is set are prefabs: never woken, not in the scene.</summary>
        public static bool BuildingAsset;
        /// <summary>Run once a frame after Update and coroutines (DOTween's update).</summary>
        public static event Action Updated;
        /// <summary>Exceptions thrown by scripts, logged as Unity logs them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static IEnumerable<GameObject> AllObjects() => objects.Where(o => !o.destroyed && !o.isAsset).ToList();
        internal static void Register(GameObject go) => objects.Add(go);

        /// <summary>Makes a prefab: an object outside the scene that Instantiate copies.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build = null)
        {
            bool was = BuildingAsset; BuildingAsset = true;
            try { var go = new GameObject(name); build?.Invoke(go); return go; }
            finally { BuildingAsset = was; }
        }

        /// <summary>While building, components wait with Awake until EndBuild, as a loading scene's do.</summary>
        public static void BeginBuild() => building++;
        public static void EndBuild()
        {
            if (--building > 0) return;
            foreach (var go in AllObjects().Where(g => g.transform.parentInternal == null).ToList())
                WakeTree(go);
        }

        static IEnumerable<MonoBehaviour> Tree(GameObject go) =>
            go.transform.GetComponentsInChildren<MonoBehaviour>(true);

        static void WakeTree(GameObject go)
        {
            foreach (var mb in Tree(go))
                if (mb.IsAlive && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                if (!behaviours.Contains(mb)) behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (mb.enabledValue && mb.IsAlive && mb.gameObject.activeInHierarchy && !mb.onEnabled)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && building == 0 && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void Activated(GameObject go)
        {
            if (building > 0 || !go.activeInHierarchy) return;
            WakeTree(go);
        }

        internal static void Deactivating(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in Tree(go))
            {
                if (!mb.gameObject.activeInHierarchy) continue;
                mb.StopAllCoroutines();
                if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
            }
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            if (building > 0) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) WakeTree(go);
        }

        internal static void EnabledChanged(Behaviour b, bool was)
        {
            if (!(b is MonoBehaviour mb) || building > 0 || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledValue) Wake(mb);
            else if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
        }

        // ---------------- messages ----------------
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo Find(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var ty = t; ty != null && m == null; ty = ty.BaseType)
                m = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                      .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[(t, name)] = m;
            return m;
        }

        /// <summary>Calls a message method as Unity does; an IEnumerator result runs as a coroutine.</summary>
        public static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                object r = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException); }
            catch (ArgumentException ex) { LogException(ex); }
            return true;
        }

        public static void LogException(Exception ex)
        {
            Errors.Add(ex);
            Console.Error.WriteLine("Exception: " + ex);
        }

        internal static void SendTo(GameObject go, string name, object arg) => Send(go, name, arg, false, SendMessageOptions.DontRequireReceiver);

        internal static void Send(GameObject go, string name, object arg, bool noArg, SendMessageOptions opt)
        {
            bool any = false;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.IsAlive) any |= Call(mb, name, arg);
            if (!any && opt == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
        }

        // ---------------- the frame ----------------
        static float fixedAccumulator;

        public static void Step(float dt)
        {
            SceneManagement.SceneManager.ProcessPending();
            Time.BeginFrame(dt);
            foreach (var mb in Live())
                if (mb.awoken && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.deltaTime = frameDelta;
            }
            foreach (var mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            // Animations advance here, before coroutines resume, which is the reverse of Unity's
            // frame; there, coroutines waiting on yield null or WaitForSeconds resume after
            // Update, and the internal animation update runs after them, just before LateUpdate.
            Animation.TickAll(Time.deltaTime);
            foreach (var mb in Live()) mb.RunCoroutines(false);
            foreach (var mb in Live()) mb.RunInvokes();
            try { Updated?.Invoke(); } catch (Exception ex) { LogException(ex); }
            foreach (var mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            foreach (var mb in Live()) mb.RunCoroutines(true);
            foreach (var d in toDestroy.ToList())
                if (d.at <= Time.time) { toDestroy.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
            PlayerPrefs.Flush();
        }

        static List<MonoBehaviour> Live()
        {
            behaviours.RemoveAll(b => !b.IsAlive);
            return behaviours.ToList();
        }

        internal static void ScheduleDestroy(Object o, float t) => toDestroy.Add((o, Time.time + t));

        public static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                if (go.destroyed) return;
                Deactivating(go);
                foreach (var mb in Tree(go)) if (mb.awoken) Call(mb, "OnDestroy");
                foreach (var t in go.transform.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                }
                go.transform.parentInternal?.children.Remove(go.transform);
                objects.RemoveAll(x => x.destroyed);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c.destroyed) return;
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else o.destroyed = true;
        }

        /// <summary>Destroys every scene object that is not kept by DontDestroyOnLoad.</summary>
        internal static void UnloadScene(int handle = -1)
        {
            foreach (var go in AllObjects().Where(g => g.transform.parentInternal == null && !g.persistent && (handle < 0 || g.sceneHandle == handle)).ToList())
                DestroyNow(go);
        }

        /// <summary>How many times Reset has run.</summary>
        public static int ResetCount { get; private set; }

        /// <summary>Removes every object: a fresh start for the host or a test.</summary>
        public static void Reset()
        {
            ResetCount++;
            foreach (var go in objects.ToList()) go.destroyed = true;
            objects.Clear(); behaviours.Clear(); toDestroy.Clear(); Errors.Clear();
            building = 0; fixedAccumulator = 0; Updated = null;
            Time.Reset(); Input.Reset(); Physics.Reset(); AudioSource.Played.Clear();
            SceneManagement.SceneManager.Reset();
        }

        // ---------------- Instantiate ----------------
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            if (original is ScriptableObject so) return so.CloneShallow();
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasAsset = BuildingAsset; BuildingAsset = false;
            GameObject copy;
            try { copy = CopyTree(src, map); }
            finally { BuildingAsset = wasAsset; }
            foreach (var kv in map) if (kv.Value is Component c && !(c is Transform)) Remap(c, map);
            copy.name = src.name + "(Clone)";
            var t = copy.transform;
            if (parent != null) t.SetParent(parent, false);
            if (pos.HasValue) t.position = pos.Value;
            if (rot.HasValue) t.rotation = rot.Value;
            if (building == 0 && copy.activeInHierarchy) WakeTree(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            map[src] = go;
            go.tag = src.tag; go.layer = src.layer; go.activeSelfValue = src.activeSelfValue;
            var t = go.transform;
            var st = src.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform srt && t is RectTransform rt) { rt.sizeDelta = srt.sizeDelta; rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot; }
            map[st] = t;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)c.CloneShallow();
                cc.ResetClone();
                go.AttachComponent(cc);
                map[c] = cc;
            }
            foreach (var ch in st.children.ToList())
            {
                var cgo = CopyTree(ch.gameObject, map);
                cgo.transform.parentInternal = t;
                t.children.Add(cgo.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fieldCache[type] = list.ToArray();
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v == null || f.FieldType.IsValueType || v is string) continue;
                f.SetValue(c, Remapped(v, map));
            }
        }

        static object Remapped(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Events.UnityEventBase ev) return ev.Remapped(x => x is Object xo && map.TryGetValue(xo, out var nx) ? nx : x);
            if (v is Array a)
            {
                var na = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < na.Length; i++) { var e = na.GetValue(i); if (e != null) na.SetValue(Remapped(e, map), i); }
                return na;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) nl.Add(e == null ? null : Remapped(e, map));
                return nl;
            }
            // Any other reference value, such as an instance of a plain serializable class, comes
            // back as the very instance the field held, not a copy, whereas Unity's Instantiate
            // gives the copy its own instance of such a serialized field.
            return v;
        }
    }
}
