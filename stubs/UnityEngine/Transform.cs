// Stand-in for Unity's Transform and RectTransform: a hierarchy with local position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentInternal;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentInternal; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentInternal != null) t = t.parentInternal; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            parentInternal?.children.Remove(this);
            parentInternal = p;
            p?.children.Add(this);
            if (p != null) { gameObject.persistent = false; gameObject.isAsset = p.gameObject.isAsset; gameObject.sceneHandle = p.gameObject.sceneHandle; }
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Engine.ParentChanged(gameObject, wasActive);
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;

        public Vector3 lossyScale => parentInternal == null ? localScale : Vector3.Scale(parentInternal.lossyScale, localScale);
        public Quaternion rotation
        {
            get => parentInternal == null ? localRotation : parentInternal.rotation * localRotation;
            set => localRotation = parentInternal == null ? value : Quaternion.Inverse(parentInternal.rotation) * value;
        }
        public Vector3 position
        {
            get => parentInternal == null ? localPosition : parentInternal.TransformPoint(localPosition);
            set => localPosition = parentInternal == null ? value : parentInternal.InverseTransformPoint(value);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale; Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 v) => Translate(v, Space.Self);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : rotation * v;
        public void Translate(float x, float y, float z, Space space) => Translate(new Vector3(x, y, z), space);
        public void Rotate(Vector3 e) => Rotate(e, Space.Self);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space space) => Rotate(new Vector3(x, y, z), space);
        public void Rotate(Vector3 e, Space space)
        {
            if (space == Space.Self) localRotation = localRotation * Quaternion.Euler(e);
            else rotation = Quaternion.Euler(e) * rotation;
        }
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform t) => LookAt(t.position);
        public void LookAt(Vector3 p) { if (p != position) rotation = Quaternion.LookRotation(p - position); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                if (part == "") continue;
                if (part == "..") { t = t.parentInternal; if (t == null) return null; continue; }
                t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed && !c.gameObject.destroyed);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentInternal) if (t == p) return true; return false; }
        /// <summary>
        /// A root transform always reports index 0 and SetSiblingIndex ignores it, unlike Unity,
        /// which orders root objects within their scene.
        /// </summary>
        public int GetSiblingIndex() => parentInternal == null ? 0 : parentInternal.children.IndexOf(this);
        public void SetSiblingIndex(int i)
        {
            if (parentInternal == null) return;
            var l = parentInternal.children; l.Remove(this); l.Insert(Mathf.Clamp(i, 0, l.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }
    }

    public enum Space { World, Self }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 local)
        {
            Vector3 p = cam == null ? new Vector3(screenPoint.x, screenPoint.y, 0) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1));
            // Always returns true; with no camera the point is measured from the screen centre,
            // ignoring where the rectangle is, unlike Unity, which gives a point local to the
            // rectangle and returns false when it misses the plane.
            local = cam == null ? (Vector2)(p - new Vector3(Screen.width / 2f, Screen.height / 2f, 0)) : (Vector2)rect.InverseTransformPoint(p);
            return true;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// The same as localPosition here, ignoring anchors and pivot, unlike Unity, where it is
        /// the pivot's offset from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin, anchorMax, pivot = new Vector2(0.5f, 0.5f);
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        /// <summary>
        /// Its size comes only from sizeDelta, unlike Unity, where the parent's span between
        /// anchorMin and anchorMax is added.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
    }
}
