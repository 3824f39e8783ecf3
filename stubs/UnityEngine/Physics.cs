// Stand-in for Unity's physics, plain: axis-aligned boxes, CharacterController.Move stopping on
// solid colliders, trigger enter/stay/exit, Rigidbody falling by its velocity, Raycast by layer mask.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material, sharedMaterial;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;
        internal bool Live => IsAlive && enabled && gameObject.activeInHierarchy;
        public Bounds bounds
        {
            get
            {
                var t = transform;
                Vector3 c = t.TransformPoint(LocalCenter);
                Vector3 s = Vector3.Scale(LocalSize, t.lossyScale) * 0.5f;
                Quaternion r = t.rotation;
                Vector3 ax = r * new Vector3(s.x, 0, 0), ay = r * new Vector3(0, s.y, 0), az = r * new Vector3(0, 0, s.z);
                Vector3 e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                    Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
                return new Bounds(c, e * 2);
            }
        }
        public Vector3 ClosestPointOnBounds(Vector3 p)
        {
            var b = bounds;
            return new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter => center;
        /// <summary>
        /// A sphere is taken as its bounding cube for overlaps and rays, where Unity tests the true
        /// sphere.
        /// </summary>
        internal override Vector3 LocalSize => Vector3.one * radius * 2;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        public int direction = 1;
        internal override Vector3 LocalCenter => center;
        /// <summary>
        /// The direction field is not read, so the capsule's long side is always along local Y,
        /// unlike Unity, which lays it along X, Y or Z as direction says.
        /// </summary>
        internal override Vector3 LocalSize => new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2);
    }

    /// <summary>
    /// No mesh is used: this collider falls back to a one-unit cube around its transform, where
    /// Unity collides with the mesh itself.
    /// </summary>
    public class MeshCollider : Collider { }
    public class PhysicMaterial : Object { }

    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2, slopeLimit = 45, stepOffset = 0.3f, skinWidth = 0.08f;
        public bool detectCollisions = true;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2);

        /// <summary>
        /// slopeLimit, stepOffset and skinWidth are not read: a blocked axis simply stops, where
        /// Unity's controller climbs steps up to stepOffset, slides along walls and slopes and
        /// keeps a skin gap.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            var flags = CollisionFlags.None;
            Vector3 start = transform.position;
            var solids = Physics.Solids(this).ToList();
            // An overlap the step didn't cause (a platform risen into the controller) is left upward, as a platform carries it.
            foreach (var c in solids)
                if (Physics.Overlap(bounds, c.bounds)) transform.position += Vector3.up * (c.bounds.max.y - bounds.min.y);
            for (int axis = 0; axis < 3; axis++)
            {
                float d = motion[axis];
                if (d == 0) continue;
                // Swept as Unity's is: in steps of at most 0.1, so a long move does not pass through thin colliders.
                int n = Mathf.CeilToInt(Mathf.Abs(d) / 0.1f);
                bool hit = false;
                for (int k = 0; k < n && !hit; k++)
                {
                    Vector3 step = Vector3.zero; step[axis] = d / n;
                    transform.position += step;
                    var me = bounds;
                    foreach (var c in solids)
                    {
                        var b = c.bounds;
                        if (!Physics.Overlap(me, b)) continue;
                        Vector3 p = transform.position;
                        p[axis] -= d > 0 ? me.max[axis] - b.min[axis] : me.min[axis] - b.max[axis];
                        transform.position = p;
                        me = bounds;
                        hit = true;
                        flags |= axis == 1 ? (d < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
                        Engine.SendTo(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = c, controller = this });
                    }
                }
            }
            if (motion.y <= 0 && !flags.HasFlag(CollisionFlags.Below) && Physics.Touching(this, Vector3.down * 0.02f)) flags |= CollisionFlags.Below;
            isGrounded = flags.HasFlag(CollisionFlags.Below);
            collisionFlags = flags;
            velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
            return flags;
        }
        public bool SimpleMove(Vector3 speed)
        {
            Move((speed + Physics.gravity * Time.deltaTime) * Time.deltaTime);
            return isGrounded;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public CharacterController controller;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public Vector3 relativeVelocity;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    [Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
        public float mass = 1, drag, angularDrag = 0.05f;
        public RigidbodyConstraints constraints;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
        public void AddForce(Vector3 f, ForceMode mode)
        {
            float dt = Time.fixedDeltaTime;
            velocity += mode switch { ForceMode.Force => f * dt / mass, ForceMode.Acceleration => f * dt, ForceMode.Impulse => f / mass, _ => f };
        }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion q) => transform.rotation = q;
        public void Sleep() { velocity = Vector3.zero; }
        public void WakeUp() { }

        /// <summary>
        /// Only linear motion is integrated; angularVelocity, angularDrag, freezeRotation and the
        /// rotation constraints are not read, and a body meeting a solid just loses that axis of
        /// velocity, with no bounce, friction or mass exchange as in Unity.
        /// </summary>
        internal void Simulate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            if (drag > 0) velocity *= Mathf.Clamp01(1 - drag * dt);
            if (constraints.HasFlag(RigidbodyConstraints.FreezePositionX)) velocity.x = 0;
            if (constraints.HasFlag(RigidbodyConstraints.FreezePositionY)) velocity.y = 0;
            if (constraints.HasFlag(RigidbodyConstraints.FreezePositionZ)) velocity.z = 0;
            var mine = GetComponentsInChildren<Collider>().Where(c => c.Live && !c.isTrigger).ToList();
            for (int axis = 0; axis < 3; axis++)
            {
                float d = velocity[axis] * dt;
                if (d == 0) continue;
                Vector3 step = Vector3.zero; step[axis] = d;
                transform.position += step;
                foreach (var me in mine)
                    foreach (var c in Physics.Solids(me).Where(c => !mine.Contains(c)))
                    {
                        Bounds mb = me.bounds, b = c.bounds;
                        if (!Physics.Overlap(mb, b)) continue;
                        Vector3 p = transform.position;
                        p[axis] -= d > 0 ? mb.max[axis] - b.min[axis] : mb.min[axis] - b.max[axis];
                        transform.position = p;
                        var rel = velocity;
                        Vector3 v = velocity; v[axis] = 0; velocity = v;
                        Physics.Collided(me, c, rel);
                    }
            }
        }
    }

    /// <summary>
    /// Holds data only: nothing here joins the bodies or applies motor, limits or spring, unlike
    /// Unity's hinge.
    /// </summary>
    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
        public bool useMotor, useLimits, useSpring;
        public Vector3 anchor, axis;
        public float angle, velocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public struct LayerMask
    {
        /// <summary>Layer names by index, set by the host as the project's settings hold them.</summary>
        public static string[] Names = new string[32];
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string name) => Array.IndexOf(Names, name);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? Names[layer] ?? "" : "";
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~4;
        public const int AllLayers = -1;
        public static bool queriesHitTriggers = true;
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int a, int b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }
        public static bool GetIgnoreLayerCollision(int a, int b) => ignored.Contains((a, b));

        /// <summary>
        /// Every collider is tested by its world axis-aligned bounds, so a rotated box fills more
        /// room here than in Unity, which tests the oriented shape.
        /// </summary>
        internal static bool Overlap(Bounds a, Bounds b)
        {
            const float e = 1e-4f;
            return a.min.x < b.max.x - e && a.max.x > b.min.x + e && a.min.y < b.max.y - e && a.max.y > b.min.y + e
                && a.min.z < b.max.z - e && a.max.z > b.min.z + e;
        }

        static List<Collider> All() => Engine.AllObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

        internal static IEnumerable<Collider> Solids(Collider self) =>
            All().Where(c => !c.isTrigger && c != self && !c.transform.IsChildOf(self.transform) && !ignored.Contains((c.gameObject.layer, self.gameObject.layer)));

        internal static bool Touching(Collider self, Vector3 offset)
        {
            var b = self.bounds; b.center += offset;
            return Solids(self).Any(c => Overlap(b, c.bounds));
        }

        /// <summary>
        /// Only OnCollisionEnter is sent, on every step that pushes a body out of a solid, so a
        /// body resting on the ground gets it each step; Unity sends Enter once, then
        /// OnCollisionStay and OnCollisionExit.
        /// </summary>
        internal static void Collided(Collider me, Collider other, Vector3 rel)
        {
            Engine.SendTo(me.gameObject, "OnCollisionEnter", new Collision { collider = other, relativeVelocity = rel });
            Engine.SendTo(other.gameObject, "OnCollisionEnter", new Collision { collider = me, relativeVelocity = -rel });
        }

        static bool Moving(Collider c) => c is CharacterController || c.attachedRigidbody != null;

        /// <summary>One physics step: rigidbodies move, then trigger overlaps are reported.</summary>
        public static void Simulate(float dt)
        {
            foreach (var rb in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                if (rb.IsAlive) rb.Simulate(dt);
            var all = All();
            var now = new HashSet<(Collider, Collider)>();
            var boxes = all.ToDictionary(c => c, c => c.bounds);
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (!Moving(a) && !Moving(b)) continue;
                    if (ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    if (Overlap(boxes[a], boxes[b])) now.Add((a, b));
                }
            foreach (var p in now)
                Report(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching)
                if (!now.Contains(p) && p.Item1.Live && p.Item2.Live) Report(p, "OnTriggerExit");
            touching = now;
        }

        static void Report((Collider a, Collider b) p, string msg)
        {
            if (!p.a.Live || !p.b.Live) return;
            Tell(p.a, p.b, msg);
            if (!p.a.Live || !p.b.Live) return;
            Tell(p.b, p.a, msg);
        }
        static void Tell(Collider self, Collider other, string msg)
        {
            Engine.SendTo(self.gameObject, msg, other);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.SendTo(rb.gameObject, msg, other);
        }

        internal static void Reset() { touching.Clear(); ignored.Clear(); }

        static bool RayBox(Ray r, Bounds b, out float dist, out Vector3 normal)
        {
            float tmin = 0, tmax = float.MaxValue; normal = Vector3.zero; dist = 0;
            for (int i = 0; i < 3; i++)
            {
                float o = r.origin[i], d = r.direction[i];
                if (Mathf.Abs(d) < 1e-8f) { if (o < b.min[i] || o > b.max[i]) return false; continue; }
                float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[i] = d > 0 ? -1 : 1; }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            dist = tmin;
            return true;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var ray = new Ray(origin, direction);
            var hits = new List<RaycastHit>();
            foreach (var c in All())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !queriesHitTriggers)) continue;
                // as in Unity, a ray does not hit a collider it starts inside
                if (c.bounds.Contains(origin)) continue;
                if (RayBox(ray, c.bounds, out float d, out Vector3 n) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = n });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hit = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            RaycastAll(origin, direction, maxDistance, layerMask).Length > 0;
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, maxDistance, layerMask);

        /// <summary>
        /// Tests a cube of side 2 * radius rather than a sphere, so corner colliders match that
        /// Unity would miss.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 p, float radius, int layerMask = AllLayers)
        {
            var b = new Bounds(p, Vector3.one * radius * 2);
            return All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(b, c.bounds)).ToArray();
        }
        /// <summary>
        /// The rotation argument is ignored and the box stays axis-aligned; Unity orients the box
        /// by it.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion rot = default, int layerMask = AllLayers)
        {
            var b = new Bounds(center, halfExtents * 2);
            return All().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Overlap(b, c.bounds)).ToArray();
        }
    }
}
