// Stand-ins for Unity's rendering, animation, audio and particles. Nothing is drawn or heard:
// Animation plays named clips for their lengths and sends their events; audio records what plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Returns a new shader for any name in this stub, unlike Unity, which gives null when no
        /// shader of that name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material(Shader s) { shader = s; }
        public Material(Material m) { color = m.color; shader = m.shader; name = m.name; }
        public void SetColor(string n, Color c) { if (n == "_Color") color = c; else props[n] = c; }
        public Color GetColor(string n) => n == "_Color" ? color : props.TryGetValue(n, out var v) ? (Color)v : Color.white;
        public void SetFloat(string n, float f) => props[n] = f;
        public float GetFloat(string n) => props.TryGetValue(n, out var v) ? (float)v : 0;
        public void SetTexture(string n, Texture t) => props[n] = t;
        /// <summary>
        /// Always true in this stub, unlike Unity, which answers from the material's shader.
        /// </summary>
        public bool HasProperty(string n) => true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material _material;
        public Material material { get => _material ??= new Material((Shader)null) { name = name }; set => _material = value; }
        /// <summary>
        /// The same object as material in this stub; in Unity, reading material makes a
        /// per-renderer copy while sharedMaterial gives the shared one, so here a change through
        /// either reaches both.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => new[] { material }; set => material = value.FirstOrDefault(); }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public int sortingOrder;
        public string sortingLayerName;
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        /// <summary>
        /// A box at the object's position sized by its lossy scale, unlike Unity, which takes the
        /// extent of the drawn mesh.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        internal override void ResetClone() { if (_material != null) _material = new Material(_material); }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public bool flipX; }
    public class LineRenderer : Renderer { public void SetPosition(int i, Vector3 p) { } public int positionCount; }
    public class TrailRenderer : Renderer { public float time; public void Clear() { } }
    public class MeshFilter : Component { }
    public class Light : Behaviour { public Color color = Color.white; public float intensity = 1, range = 10; }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor;
        public CameraClearFlags clearFlags;
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public static Camera main => Engine.AllObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        float Scale(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float s = Scale(l.z); if (s == 0) s = 1e-5f;
            return new Vector3(Screen.width / 2f + l.x / s * Screen.height / 2f, Screen.height / 2f + l.y / s * Screen.height / 2f, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 sp)
        {
            float s = Scale(sp.z);
            Vector3 l = new Vector3((sp.x - Screen.width / 2f) / (Screen.height / 2f) * s, (sp.y - Screen.height / 2f) / (Screen.height / 2f) * s, sp.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        public Ray ScreenPointToRay(Vector3 sp)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(sp.x, sp.y, 0)), transform.forward);
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(sp.x, sp.y, 1)) - transform.position);
        }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationEvent
    {
        public string functionName, stringParameter;
        public float time, floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
    }

    public class AnimationClip : Object
    {
        readonly float _length;
        /// <summary>
        /// Length 1 in this stub, unlike Unity, where a new empty clip has length 0.
        /// </summary>
        public AnimationClip() : this("clip", 1) { }
        /// <summary>A clip of the given length: the scene builders give each its length.</summary>
        public AnimationClip(string name, float length, WrapMode wrapMode = WrapMode.Default) { this.name = name; _length = length; this.wrapMode = wrapMode; }
        public float length => _length;
        public float frameRate = 30;
        public WrapMode wrapMode;
        public bool legacy = true;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public AnimationEvent[] events_ => events.ToArray();
        public void AddEvent(AnimationEvent e) => events.Add(e);
        internal readonly List<(string path, AnimationCurve curve)> activeCurves = new List<(string, AnimationCurve)>();
        /// <summary>Only a child's active state ("m_IsActive" of GameObject) is animated here.</summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            if (type == typeof(GameObject) && propertyName == "m_IsActive") activeCurves.Add((relativePath, curve));
        }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Stepped, as an active-state curve is: a key's value holds until the next key.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public float Evaluate(float t)
        {
            float v = keys.Length > 0 ? keys[0].value : 0;
            foreach (var k in keys) if (k.time <= t) v = k.value;
            return v;
        }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time, speed = 1, weight, normalizedSpeed = 1;
        public bool enabled;
        public int layer;
        public WrapMode wrapMode;
        public float length => clip.length;
        public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> states = new List<AnimationState>();
        List<AnimationState> queue = new List<AnimationState>();
        AnimationState current;
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public bool animatePhysics;
        static readonly List<Animation> all = new List<Animation>();
        public Animation() { all.Add(this); }
        internal override void ResetClone()
        {
            all.Add(this);
            states = states.Select(s => new AnimationState { clip = s.clip, name = s.name, wrapMode = s.wrapMode, speed = s.speed }).ToList();
            queue = new List<AnimationState>();
            current = null;
        }

        public void AddClip(AnimationClip c, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = c, name = newName, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode });
            if (clip == null) clip = c;
        }
        public void RemoveClip(string n) => states.RemoveAll(s => s.name == n);
        public int GetClipCount() => states.Count;
        public AnimationClip GetClip(string n) => states.FirstOrDefault(s => s.name == n)?.clip;
        public AnimationState this[string n] => states.FirstOrDefault(s => s.name == n);
        public IEnumerator GetEnumerator() => states.GetEnumerator();
        public bool isPlaying => current != null && current.enabled;
        public bool IsPlaying(string n) => current != null && current.enabled && current.name == n;
        /// <summary>The clip playing now (for the host's show and tests).</summary>
        public string Playing => isPlaying ? current.name : null;

        public bool Play() => clip != null && Play(states.FirstOrDefault(s => s.clip == clip)?.name ?? clip.name);
        public bool Play(PlayMode mode) => Play();
        public bool Play(string n) => Play(n, PlayMode.StopSameLayer);
        /// <summary>
        /// The play mode is ignored in this stub, unlike Unity, where StopAll also stops clips on
        /// other layers.
        /// </summary>
        public bool Play(string n, PlayMode mode)
        {
            var s = this[n];
            if (s == null) { Debug.Log("The animation state " + n + " could not be played because it couldn't be found!"); return false; }
            queue.Clear();
            Start(s);
            return true;
        }
        void Start(AnimationState s)
        {
            if (current != null && current != s) current.enabled = false;
            current = s; s.enabled = true; s.time = 0; s.weight = 1;
        }
        /// <summary>
        /// Switches at once in this stub, unlike Unity, which blends the two clips over the fade
        /// time.
        /// </summary>
        public void CrossFade(string n) => Play(n);
        public void CrossFade(string n, float fade) => Play(n);
        public void CrossFade(string n, float fade, PlayMode mode) => Play(n);
        public AnimationState PlayQueued(string n) => PlayQueued(n, QueueMode.CompleteOthers);
        public AnimationState PlayQueued(string n, QueueMode mode)
        {
            var s = this[n];
            if (s == null) return null;
            if (mode == QueueMode.PlayNow || !isPlaying) { Start(s); return s; }
            queue.Add(s);
            return s;
        }
        public AnimationState CrossFadeQueued(string n) => PlayQueued(n);
        public AnimationState CrossFadeQueued(string n, float fade, QueueMode mode = QueueMode.CompleteOthers) => PlayQueued(n, mode);
        public void Stop() { if (current != null) current.enabled = false; current = null; queue.Clear(); }
        public void Stop(string n) { if (current != null && current.name == n) Stop(); }
        public void Rewind() { if (current != null) current.time = 0; }
        public void Rewind(string n) { var s = this[n]; if (s != null) s.time = 0; }
        /// <summary>
        /// Sample and Blend do nothing here, unlike Unity, which poses the object from the current
        /// states or blends a clip in by weight.
        /// </summary>
        public void Sample() { }
        public void Blend(string n, float w = 1, float fade = 0.3f) { }

        internal static void TickAll(float dt)
        {
            all.RemoveAll(a => a.destroyed || (a.go != null && a.go.destroyed));
            foreach (var a in all.ToList())
                if (a.IsAlive && a.enabled && a.gameObject.activeInHierarchy) a.Tick(dt);
        }
        void Tick(float dt)
        {
            if (current == null || !current.enabled) return;
            var s = current;
            float from = s.time;
            s.time += dt * s.speed;
            foreach (var e in s.clip.events)
                if (e.time > from - 1e-6f && e.time <= s.time && !(from > 0 && e.time <= from)) Fire(e);
            if (s == current) ApplyCurves(s, Mathf.Min(s.time, s.length));
            if (s != current || s.time < s.length) return;
            var wm = s.wrapMode;
            // PingPong wraps to the start like Loop in this stub, unlike Unity, which plays the
            // clip backward on every second pass.
            if (wm == WrapMode.Loop || wm == WrapMode.PingPong) { s.time = s.length > 0 ? s.time % s.length : 0; return; }
            if (queue.Count > 0) { var n = queue[0]; queue.RemoveAt(0); Start(n); return; }
            if (wm == WrapMode.ClampForever) { s.time = s.length; return; }
            s.enabled = false; s.time = 0;
            if (current == s) current = null;
        }
        void ApplyCurves(AnimationState s, float t)
        {
            foreach (var (path, curve) in s.clip.activeCurves)
            {
                var target = transform.Find(path);
                if (target != null) target.gameObject.SetActive(curve.Evaluate(t) > 0.5f);
            }
        }
        void Fire(AnimationEvent e)
        {
            foreach (var mb in gameObject.GetComponents<MonoBehaviour>())
            {
                var m = Engine.Find(mb.GetType(), e.functionName);
                if (m == null) continue;
                var ps = m.GetParameters();
                object arg = null;
                if (ps.Length == 1)
                {
                    var t = ps[0].ParameterType;
                    arg = t == typeof(float) ? e.floatParameter : t == typeof(int) ? e.intParameter : t == typeof(string) ? e.stringParameter
                        : t == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
                }
                Engine.Call(mb, e.functionName, arg);
            }
        }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;
        /// <summary>The state asked for last (for the host's show and tests).</summary>
        public string State;
        /// <summary>
        /// The Play and CrossFade overloads only record the state name in this stub; no state
        /// machine runs, unlike Unity.
        /// </summary>
        public void Play(string state) { State = state; }
        public void Play(string state, int layer) { State = state; }
        public void Play(string state, int layer, float t) { State = state; }
        public void CrossFade(string state, float t) { State = state; }
        public void SetTrigger(string n) => parameters[n] = true;
        public void ResetTrigger(string n) => parameters.Remove(n);
        /// <summary>The child a bool parameter hides while true, as its states' clips would (set by the scene builders).</summary>
        public readonly Dictionary<string, string> hides = new Dictionary<string, string>();
        public void SetBool(string n, bool v) { parameters[n] = v; if (hides.TryGetValue(n, out var p)) transform.Find(p).gameObject.SetActive(!v); }
        public bool GetBool(string n) => parameters.TryGetValue(n, out var v) && (bool)v;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public float GetFloat(string n) => parameters.TryGetValue(n, out var v) ? (float)v : 0;
        public void SetInteger(string n, int v) => parameters[n] = v;
        public int GetInteger(string n) => parameters.TryGetValue(n, out var v) ? (int)v : 0;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip started, in order: nothing is heard, so this is what plays.</summary>
        public static readonly List<string> Played = new List<string>();
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
        public bool loop, mute, playOnAwake = true;
        float startedAt = -1; bool paused;
        /// <summary>
        /// Pitch is ignored here: a 2-second clip counts as playing for 2 seconds of unscaled time
        /// at any pitch, while Unity at pitch 2 ends it after 1.
        /// </summary>
        public bool isPlaying => startedAt >= 0 && !paused && clip != null && (loop || Time.unscaledTime - startedAt < clip.length);
        public void Play()
        {
            if (clip == null) return;
            startedAt = Time.unscaledTime; paused = false;
            Played.Add(clip.name);
        }
        /// <summary>
        /// The delay is ignored in this stub, unlike Unity, which starts the clip that many samples
        /// later.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void Stop() { startedAt = -1; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        public void PlayOneShot(AudioClip c) { if (c != null) Played.Add(c.name); }
        public void PlayOneShot(AudioClip c, float v) => PlayOneShot(c);
        public static void PlayClipAtPoint(AudioClip c, Vector3 p) { if (c != null) Played.Add(c.name); }
    }

    public class ParticleSystem : Component
    {
        float startedAt = -1;
        public float duration { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake = true;
        public float startLifetime = 1, startSpeed = 1, startSize = 1, startDelay, playbackSpeed = 1, time;
        public Color startColor = Color.white;
        public bool isPlaying => startedAt >= 0 && (loop || Time.time - startedAt < duration + startLifetime);
        public bool isStopped => !isPlaying;
        public bool isPaused => false;
        /// <summary>
        /// One particle while playing in this stub, unlike Unity, which counts the live particles.
        /// </summary>
        public int particleCount => isPlaying ? 1 : 0;
        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            startedAt = Time.time;
            if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.startedAt = Time.time;
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            startedAt = -1;
            if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) p.startedAt = -1;
        }
        /// <summary>
        /// Pause, Clear, Simulate and Emit do nothing in this stub, unlike Unity, and isPaused
        /// above stays false.
        /// </summary>
        public void Pause() { }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Emit(int count) { }
    }
}

namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 c, Vector3 s) { }
        public static void DrawCube(Vector3 c, Vector3 s) { }
        public static void DrawWireSphere(Vector3 c, float r) { }
        public static void DrawSphere(Vector3 c, float r) { }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
    }
}
