// Stand-in for Unity's object model: Object (with Unity's null), GameObject, Component, Behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        internal virtual bool IsAlive => !destroyed;
        static bool IsNull(Object o) => ReferenceEquals(o, null) || !o.IsAlive;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// A runtime hash code, which two objects can share, whereas Unity gives each object its
        /// own instance ID.
        /// </summary>
        public int GetInstanceID() => GetHashCode();
        internal Object CloneShallow() => (Object)MemberwiseClone();
        /// <summary>
        /// Gives the name alone; Unity's Object.ToString adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, null, null, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Engine.Clone(original, position, rotation, parent);
        public static Object Instantiate(Object original) => Engine.Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation, null);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type t)
        {
            var list = new List<Object>();
            foreach (var go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (t.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.components)
                    if (t.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
            }
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool persistent;
        internal bool isAsset;
        internal int sceneHandle;
        /// <summary>
        /// A plain field, so any string can be set, where Unity throws for a tag not defined in the
        /// project's tag list; CompareTag here just compares strings.
        /// </summary>
        public string tag = "Untagged";
        int _layer;
        /// <summary>
        /// Any value is stored, where Unity accepts only layers 0 to 31 and logs an error
        /// otherwise.
        /// </summary>
        public int layer { get => _layer; set => _layer = value; }
        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] comps)
        {
            this.name = name;
            isAsset = Engine.BuildingAsset;
            sceneHandle = SceneManagement.SceneManager.ActiveHandle;
            transform = comps != null && comps.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            AttachComponent(transform);
            Engine.Register(this);
            if (comps != null) foreach (var t in comps) if (t != typeof(RectTransform)) AddComponent(t);
        }

        internal void AttachComponent(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = transform; t != null; t = t.parentInternal)
                    if (!t.gameObject.activeSelfValue) return false;
                return true;
            }
        }
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public GameObject gameObject => this;
        public SceneManagement.Scene scene => new SceneManagement.Scene(sceneHandle);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            if (!value) Engine.Deactivating(this);
            activeSelfValue = value;
            if (value) Engine.Activated(this);
        }

        public bool CompareTag(string t) => tag == t;

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            AttachComponent(c);
            Engine.ComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => transform.GetComponent<T>();
        public Component GetComponent(Type t) => transform.GetComponent(t);
        public Component GetComponent(string type) => transform.GetComponent(type);
        public T[] GetComponents<T>() => transform.GetComponents<T>();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => transform.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

        public void SendMessage(string method) => Engine.Send(this, method, null, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, object value) => Engine.Send(this, method, value, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, SendMessageOptions opt) => Engine.Send(this, method, null, true, opt);
        public void SendMessage(string method, object value, SendMessageOptions opt) => Engine.Send(this, method, value, false, opt);
        public void BroadcastMessage(string method, object value = null, SendMessageOptions opt = SendMessageOptions.RequireReceiver)
        {
            // The opt argument is ignored and every object is sent with DontRequireReceiver, so no
            // error comes when nothing handles the message, unlike Unity with RequireReceiver.
            foreach (var t in transform.GetComponentsInChildren<Transform>())
                Engine.Send(t.gameObject, method, value, value == null, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string path)
        {
            string p = path.TrimStart('/');
            string[] parts = p.Split('/');
            foreach (var go in Engine.AllObjects())
            {
                if (go.transform.parentInternal != null || go.name != parts[0]) continue;
                var t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (path.StartsWith("/") || parts.Length > 1)
            {
                // a relative path may start at any object in the hierarchy
                if (!path.StartsWith("/"))
                    foreach (var go in Engine.AllObjects())
                        if (go.name == parts[0] && go.activeInHierarchy)
                        {
                            var t = go.transform.Find(string.Join("/", parts.Skip(1)));
                            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                        }
                return null;
            }
            foreach (var go in Engine.AllObjects())
                if (go.name == path && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get => go; internal set => go = value; }
        internal override bool IsAlive => !destroyed && !ReferenceEquals(go, null) && !go.destroyed;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        internal virtual void ResetClone() { }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;

        static bool Match(Component c, Type t) => !c.destroyed && t.IsInstanceOfType(c);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t) => go?.components.FirstOrDefault(c => Match(c, t));
        public Component GetComponent(string type) => go?.components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public T[] GetComponents<T>() => go.components.Where(c => Match(c, typeof(T))).Cast<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(transform, typeof(T), includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, Type type, bool inactive, List<T> list)
        {
            if (!inactive && !t.gameObject.activeSelfValue) return;
            foreach (var c in t.gameObject.components) if (Match(c, type)) list.Add((T)(object)c);
            foreach (var ch in t.children.ToArray()) Collect(ch, type, inactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentInternal)
            {
                var c = t.gameObject.components.FirstOrDefault(x => Match(x, typeof(T)));
                if (c != null) return (T)(object)c;
            }
            return default;
        }
        public void SendMessage(string method) => go.SendMessage(method);
        public void SendMessage(string method, object value) => go.SendMessage(method, value);
        public void SendMessage(string method, object value, SendMessageOptions opt) => go.SendMessage(method, value, opt);
        public void SendMessage(string method, SendMessageOptions opt) => go.SendMessage(method, opt);
        public void BroadcastMessage(string method, object value = null, SendMessageOptions opt = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(method, value, opt);
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                bool was = isActiveAndEnabled;
                enabledValue = value;
                Engine.EnabledChanged(this, was);
            }
        }
        public bool isActiveAndEnabled => enabledValue && go != null && go.activeInHierarchy;
    }
}
