// Stand-in for Unity's physics, written from how src/ calls it: colliders have world bounds from
// their transform; each fixed step sends OnTriggerEnter/Stay/Exit to both objects of an
// overlapping pair where one is a trigger and one has a Rigidbody; Raycast tests collider bounds;
// a Rigidbody's velocity and forces move it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2f; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public Vector3 size => extents * 2f;
        public bool Intersects(Bounds b) =>
            min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        /// <summary>
        /// Always the collider's transform; Unity's gives the attached Rigidbody's transform when
        /// there is one.
        /// </summary>
        public Transform transform => collider == null ? null : collider.transform;
    }

    public abstract class Collider : Component
    {
        bool enabledFlag = true;
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public abstract Bounds bounds { get; }
        /// <summary>
        /// Bounds ignore rotation and scale each axis separately; Unity's enclose the rotated
        /// shape, and a sphere uses its largest scale.
        /// </summary>
        protected Vector3 Scaled(Vector3 v)
        {
            Vector3 s = transform.lossyScale;
            return new Vector3(Math.Abs(v.x * s.x), Math.Abs(v.y * s.y), Math.Abs(v.z * s.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Scaled(size));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Scaled(Vector3.one * radius * 2f));
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Scaled(new Vector3(radius * 2f, height, radius * 2f)));
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic;
        /// <summary>
        /// Off by default and never read here, so nothing falls; Unity's Rigidbody starts with
        /// useGravity on and applies gravity.
        /// </summary>
        public bool useGravity;
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Force) velocity += force * Time.fixedDeltaTime / mass;
            else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
            else if (mode == ForceMode.Impulse) velocity += force / mass;
            else velocity += force;
        }
        /// <summary>
        /// The position is ignored, so no torque results, unlike Unity.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(force, mode);
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode) =>
            velocity += mode == ForceMode2D.Force ? force * (Time.fixedDeltaTime / mass) : force * (1f / mass);
    }

    public static class Physics
    {
        static readonly List<Collider> colliders = new List<Collider>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Add(Collider c) { if (!colliders.Contains(c)) colliders.Add(c); }
        internal static void Remove(Collider c) => colliders.Remove(c);
        internal static void Reset() { colliders.Clear(); touching.Clear(); }

        static bool Live(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        internal static void Step()
        {
            HashSet<Rigidbody> moved = new HashSet<Rigidbody>();
            foreach (Collider c in colliders.ToArray())
            {
                if (!Live(c)) continue;
                Rigidbody rb = c.attachedRigidbody;
                // Only a body reached through a live collider moves; in Unity a Rigidbody with no
                // collider still moves.
                if (rb != null && !rb.isKinematic && moved.Add(rb)) rb.transform.position += rb.velocity * Time.fixedDeltaTime;
            }
            Collider[] live = colliders.Where(Live).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Two non-trigger colliders pass through each other with no OnCollision
                    // messages, unlike Unity.
                    if (!(a.isTrigger || b.isTrigger)) continue;
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.transform.root == b.transform.root && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (a.bounds.Intersects(b.bounds)) now.Add((a, b));
                }
            // Exits go first: what walks out of one area and into the next leaves before it enters.
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1 != null && pair.Item2 != null) Notify(pair, "OnTriggerExit");
            foreach (var pair in now)
                Notify(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            touching = now;
        }

        // Unity sends a trigger message to the collider's object and, for a compound body, to the
        // object carrying the Rigidbody.
        static void Notify((Collider a, Collider b) pair, string message)
        {
            if (pair.a == null || pair.b == null) return;
            Deliver(pair.a, pair.b, message);
            if (pair.a != null && pair.b != null) Deliver(pair.b, pair.a, message);
        }
        static void Deliver(Collider self, Collider other, string message)
        {
            Engine.SendToObject(self.gameObject, message, other);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.SendToObject(rb.gameObject, message, other);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.MaxValue);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            foreach (Collider c in colliders)
            {
                if (!Live(c)) continue;
                // Tests axis-aligned bounds, not the shape, and a ray starting inside a collider
                // hits it at distance 0, where Unity skips that collider.
                if (IntersectRay(c.bounds, ray, out float d) && d <= best)
                {
                    best = d;
                    hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
                }
            }
            return hit.collider != null;
        }

        static bool IntersectRay(Bounds b, Ray r, out float dist)
        {
            float tmin = 0f, tmax = float.MaxValue;
            float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
            float[] mn = { b.min.x, b.min.y, b.min.z }, mx = { b.max.x, b.max.y, b.max.z };
            dist = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
                float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            dist = tmin;
            return true;
        }
    }
}
