// Stand-in for the Unity engine's physics (Physics, Rigidbody, Collider, BoxCollider, MeshCollider, Collision, RaycastHit), written for this project's scripts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 v;
        internal bool sleeping;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity { get => v; set { v = value; sleeping = false; } }
        public void Sleep() { sleeping = true; v = Vector3.zero; }
        public void WakeUp() => sleeping = false;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        // The rigidbody on this object or the nearest parent with one.
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var r = t.gameObject.rigidbody; if (r != null) return r; } return null; }
        }
        internal virtual bool Box(out Vector3 c, out Vector3[] e) { c = default; e = null; return false; }
        internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // The box in world space: its centre and three half-edge vectors (an oriented, possibly sheared box).
        internal override bool Box(out Vector3 c, out Vector3[] e)
        {
            Transform t = transform;
            c = t.TransformPoint(center);
            Vector3 h = size * 0.5f, cc = c;
            e = new[] { new Vector3(h.x, 0, 0), new Vector3(0, h.y, 0), new Vector3(0, 0, h.z) }.Select(d => t.TransformPoint(center + d) - cc).ToArray();
            return true;
        }

        // Slab test in the box's local space; the ray parameter is the same in both spaces.
        internal override bool Hit(Ray ray, out float distance)
        {
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return near >= 0;
        }
    }

    public class MeshCollider : Collider
    {
        // No mesh is ever given to it here, so it is never hit and never overlaps.
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); contacts.Clear(); }

        static IEnumerable<Collider> Colliders() =>
            GameObject.scene.Where(g => g.live).SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
        // Nearest enabled collider of an active object on the ray, triggers included.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Collider best = null;
            float bestD = maxDistance;
            foreach (var c in Colliders())
                if (c.Hit(ray, out float d) && d <= bestD) { best = c; bestD = d; }
            if (best == null) return false;
            hitInfo = new RaycastHit { collider = best, distance = bestD, point = ray.GetPoint(bestD) };
            return true;
        }

        // Separating-axis test of two parallelepipeds given by centre and half-edge vectors.
        internal static bool Overlap(Collider a, Collider b)
        {
            if (!a.Box(out var ca, out var ea) || !b.Box(out var cb, out var eb)) return false;
            var axes = new List<Vector3>();
            foreach (var e in new[] { ea, eb }) for (int i = 0; i < 3; i++) axes.Add(Vector3.Cross(e[(i + 1) % 3], e[(i + 2) % 3]));
            foreach (var x in ea) foreach (var y in eb) axes.Add(Vector3.Cross(x, y));
            Vector3 d = cb - ca;
            foreach (var n in axes)
            {
                if (n.sqrMagnitude < 1e-12f) continue;
                float ra = ea.Sum(e => Math.Abs(Vector3.Dot(e, n))), rb = eb.Sum(e => Math.Abs(Vector3.Dot(e, n)));
                if (Math.Abs(Vector3.Dot(d, n)) > ra + rb) return false;
            }
            return true;
        }

        static (int, int) Key(Collider a, Collider b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        // One step: move awake non-kinematic bodies, then look for new trigger and solid contacts.
        internal static void Step(float dt)
        {
            var cols = Colliders().ToList();
            var now = new HashSet<(int, int)>();
            var events = new List<Action>();
            foreach (var body in GameObject.scene.Where(g => g.live).SelectMany(g => g.comps.OfType<Rigidbody>()).ToList())
            {
                Transform t = body.transform;
                Vector3 before = t.position;
                // Bodies here sleep only when Sleep is called, whereas Unity also puts a body to
                // sleep by itself once it has come to rest.
                bool moving = !body.isKinematic && !body.sleeping;
                if (moving)
                {
                    Vector3 v = body.velocity;
                    if (body.useGravity) v += gravity * dt;
                    body.velocity = v;
                    t.position = before + v * dt;
                }
                var solids = new List<(Collider, Collider)>();
                foreach (var a in cols.Where(c => c.attachedRigidbody == body))
                    foreach (var o in cols.Where(c => c.attachedRigidbody != body && Overlap(a, c)))
                    {
                        bool trigger = a.isTrigger || o.isTrigger;
                        if (!trigger && !moving) continue;
                        if (!trigger) solids.Add((a, o));
                        var k = Key(a, o);
                        if (!now.Add(k) || contacts.Contains(k)) continue;
                        // Only entry messages are sent here, unlike Unity, which also sends
                        // OnTriggerStay, OnTriggerExit, OnCollisionStay and OnCollisionExit.
                        if (trigger) events.Add(() => { Send(a, "OnTriggerEnter", o); Send(o, "OnTriggerEnter", a); });
                        else events.Add(() => { Send(a, "OnCollisionEnter", Hit(o)); Send(o, "OnCollisionEnter", Hit(a)); });
                    }
                if (solids.Count == 0) continue;
                // Stop the fall: take back this frame's vertical move, as far as needed to leave the solids.
                Vector3 moved = t.position;
                float lo = before.y, hi = moved.y;
                t.position = new Vector3(moved.x, lo, moved.z);
                if (!solids.Any(p => Overlap(p.Item1, p.Item2)))
                    for (int i = 0; i < 12; i++)
                    {
                        float mid = (lo + hi) / 2;
                        t.position = new Vector3(moved.x, mid, moved.z);
                        if (solids.Any(p => Overlap(p.Item1, p.Item2))) hi = mid; else lo = mid;
                    }
                t.position = new Vector3(moved.x, lo, moved.z);
                Vector3 vel = body.velocity;
                // Only the vertical part of the velocity is cleared, and the body keeps its
                // sideways motion, unlike Unity, which resolves contacts along any direction with
                // bounce and friction from the physics materials.
                vel.y = 0;
                body.velocity = vel;
            }
            contacts = now;
            foreach (var e in events) e();
        }

        static Collision Hit(Collider other) =>
            new Collision { collider = other };

        // The message goes to the collider's object and, if different, to its rigidbody's object.
        static void Send(Collider to, string message, object arg)
        {
            if (to.destroyed) return;
            to.gameObject.SendMessage(message, arg);
            var rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != to.gameObject) rb.gameObject.SendMessage(message, arg);
        }
    }
}
