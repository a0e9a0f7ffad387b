// Stand-in for the engine (Unity): rigidbodies, box and sphere colliders, trigger/collision messages, bounces and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public float bounciness;
        public PhysicMaterial() { }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public bool detectCollisions = true;
        public float drag;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        PhysicMaterial mat;
        public PhysicMaterial material { get => mat; set => mat = value; }
        public Rigidbody attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; }
        }
        internal abstract Vector3 LocalCenter { get; }
        internal Vector3 WorldCenter => transform.TransformPoint(LocalCenter);
        internal abstract Vector3 HalfExtents { get; }
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 HalfExtents
        {
            get { var s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
        internal override Vector3 LocalCenter => center;
        internal override Vector3 HalfExtents => Vector3.one * WorldRadius;
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider ? collider.gameObject : null;
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        /// <summary>Normal speeds below this don't bounce (the engine's default is 2; the stand-in uses 0.5).</summary>
        public static float bounceThreshold = 0.5f;
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        const float MaxStep = 0.01f, Skin = 1e-4f, TeleportDistance = 0.5f;

        static Dictionary<Collider, Vector3> lastCenters = new Dictionary<Collider, Vector3>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        internal static void Clear()
        {
            lastCenters.Clear(); contacts.Clear(); ignored.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
            bounceThreshold = 0.5f;
        }

        static (Collider, Collider) Key(Collider a, Collider b) => a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (var go in Engine.Snapshot())
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
            return list;
        }

        internal static void Simulate(float dt)
        {
            var cols = LiveColliders();
            var owners = cols.ToDictionary(c => c, c => c.attachedRigidbody);
            var cur = cols.ToDictionary(c => c, c => c.WorldCenter);
            // Where each collider was at the last step; a jump longer than TeleportDistance counts as a teleport (no sweep).
            var prev = cols.ToDictionary(c => c, c => lastCenters.TryGetValue(c, out var p) && (p - cur[c]).magnitude < TeleportDistance ? p : cur[c]);
            float otherSpeed = cols.Count == 0 ? 0f : cols.Max(c => (cur[c] - prev[c]).magnitude) / dt;
            var touching = new HashSet<(Collider, Collider)>();
            var bodies = owners.Values.Where(rb => rb != null && !rb.isKinematic && rb.detectCollisions).Distinct().ToList();

            foreach (var rb in bodies)
            {
                if (!rb || !rb.gameObject.activeInHierarchy) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                if (rb.drag > 0f) rb.velocity *= 1f / (1f + rb.drag * dt);
                var own = cols.Where(c => owners[c] == rb).ToList();
                float t = 0f;
                for (int guard = 0; t < dt - 1e-7f && guard < 400; guard++)
                {
                    float speed = rb.velocity.magnitude + otherSpeed;
                    float h = Math.Min(dt - t, Math.Max(dt / 400f, MaxStep / Math.Max(speed, 1e-3f)));
                    rb.transform.position += rb.velocity * h;
                    t += h;
                    float frac = t / dt;
                    foreach (var a in own)
                        foreach (var b in cols)
                        {
                            if (!a.Live || !rb || !b.Live || owners[b] == rb || ignored.Contains(Key(a, b))) continue;
                            bool bDynamic = owners[b] != null && !owners[b].isKinematic;
                            Vector3 cb = bDynamic ? b.WorldCenter : Vector3.Lerp(prev[b], cur[b], frac);
                            if (!Overlap(a, a.WorldCenter, b, cb, out Vector3 n, out float depth)) continue;
                            if (!a.isTrigger && !b.isTrigger)
                            {
                                if (depth > 0f) rb.transform.position += n * depth;
                                float vn = Vector3.Dot(rb.velocity, n);
                                if (vn < 0f)
                                {
                                    // Bounciness combines as the larger of the two materials'
                                    // values, while Unity's default bounce combine averages them.
                                    float e = Math.Max(a.material ? a.material.bounciness : 0f, b.material ? b.material.bounciness : 0f);
                                    if (-vn < bounceThreshold) e = 0f;
                                    // The body bounces as if the other collider could not move,
                                    // with no mass or friction involved; Unity shares the impulse
                                    // between two dynamic bodies by mass and applies friction.
                                    rb.velocity -= (1f + e) * vn * n;
                                }
                            }
                            var key = Key(a, b);
                            // A box collider gives its own centre as the contact point, not a
                            // point where the shapes touch as Unity's contacts do.
                            if (touching.Add(key) && !contacts.Contains(key))
                                Enter(a, b, a is SphereCollider s ? a.WorldCenter - n * s.WorldRadius : a.WorldCenter, n, owners);
                        }
                    if (!rb || !rb.gameObject.activeInHierarchy) break;
                }
                if (rb && rb.angularVelocity.sqrMagnitude > 0f)
                    rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
            }

            // Triggers between kinematic bodies / script-moved colliders and the rest (dynamic bodies were done above).
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = owners[a], rbb = owners[b];
                    if (ra == null && rbb == null || ra == rbb) continue;
                    if (ra != null && !ra.isKinematic || rbb != null && !rbb.isKinematic) continue;
                    if (!a.isTrigger && !b.isTrigger || !a.Live || !b.Live || ignored.Contains(Key(a, b))) continue;
                    // Swept: test along both paths since the last step, so a fast scripted move can't skip a thin collider.
                    float rel = ((cur[a] - prev[a]) - (cur[b] - prev[b])).magnitude;
                    int steps = Math.Min(50, Math.Max(1, (int)Math.Ceiling(rel / MaxStep)));
                    for (int k = 1; k <= steps; k++)
                    {
                        float f = (float)k / steps;
                        Vector3 ca = Vector3.Lerp(prev[a], cur[a], f), cb = Vector3.Lerp(prev[b], cur[b], f);
                        if (!Overlap(a, ca, b, cb, out Vector3 n, out float depth)) continue;
                        var key = Key(a, b);
                        if (touching.Add(key) && !contacts.Contains(key)) Enter(a, b, ca, n, owners);
                        break;
                    }
                }

            contacts = touching;
            lastCenters = new Dictionary<Collider, Vector3>();
            foreach (var c in cols) if (c.Live) lastCenters[c] = c.WorldCenter;
        }

        static void Enter(Collider a, Collider b, Vector3 point, Vector3 n, Dictionary<Collider, Rigidbody> owners)
        {
            bool trig = a.isTrigger || b.isTrigger;
            // Only Enter messages are ever sent; Unity also sends Stay and Exit messages for
            // triggers and collisions, and scripts don't get those here.
            string msg = trig ? "OnTriggerEnter" : "OnCollisionEnter";
            Send(a, b, msg, owners, point, n);
            if (a.Live && b.Live) Send(b, a, msg, owners, point, -n);
        }

        static void Send(Collider self, Collider other, string msg, Dictionary<Collider, Rigidbody> owners, Vector3 point, Vector3 normal)
        {
            object arg = other;
            if (msg.StartsWith("OnCollision"))
            {
                Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
                arg = new Collision
                {
                    collider = other,
                    relativeVelocity = (ro ? ro.velocity : Vector3.zero) - (rs ? rs.velocity : Vector3.zero),
                    contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } },
                };
            }
            var targets = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (var go in targets)
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Engine.Call(mb, msg, arg);
        }

        /// <summary>Overlap of a (at ca) with b (at cb): n points from b towards a, depth is the penetration.</summary>
        static bool Overlap(Collider a, Vector3 ca, Collider b, Vector3 cb, out Vector3 n, out float depth)
        {
            n = Vector3.up; depth = 0f;
            if (a is SphereCollider sa && b is SphereCollider sb)
            {
                Vector3 d = ca - cb;
                float dist = d.magnitude;
                depth = sa.WorldRadius + sb.WorldRadius - dist;
                if (dist > 1e-6f) n = d / dist;
                return depth >= -Skin;
            }
            if (a is SphereCollider s1) return SphereBox(ca, s1.WorldRadius, cb, b.HalfExtents, out n, out depth);
            if (b is SphereCollider s2)
            {
                bool hit = SphereBox(cb, s2.WorldRadius, ca, a.HalfExtents, out n, out depth);
                n = -n;
                return hit;
            }
            // Boxes are compared as axis-aligned in world space, so a rotated box collider acts as
            // if it were unrotated, unlike Unity, where box colliders turn with their transform.
            Vector3 ea = a.HalfExtents, eb = b.HalfExtents, dd = ca - cb;
            depth = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float pen = ea[i] + eb[i] - Math.Abs(dd[i]);
                if (pen < -Skin) return false;
                if (pen < depth) { depth = pen; n = Vector3.zero; n[i] = dd[i] >= 0 ? 1f : -1f; }
            }
            return true;
        }

        static bool SphereBox(Vector3 c, float r, Vector3 bc, Vector3 e, out Vector3 n, out float depth)
        {
            Vector3 min = bc - e, max = bc + e;
            var p = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
            Vector3 d = c - p;
            float dist = d.magnitude;
            n = Vector3.up;
            if (dist > 1e-6f)
            {
                n = d / dist;
                depth = r - dist;
                return depth >= -Skin;
            }
            // Centre inside the box: leave through the nearest face.
            depth = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float off = c[i] - bc[i], pen = e[i] - Math.Abs(off);
                if (pen < depth) { depth = pen; n = Vector3.zero; n[i] = off >= 0 ? 1f : -1f; }
            }
            depth += r;
            return true;
        }

        // ---- raycasts ----
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hit = default;
            bool any = false;
            foreach (var c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (RayShape(ray, c, out float dist, out Vector3 normal) && dist <= maxDistance && (!any || dist < hit.distance))
                {
                    any = true;
                    hit = new RaycastHit { point = ray.GetPoint(dist), normal = normal, distance = dist, collider = c };
                }
            }
            return any;
        }

        static bool RayShape(Ray ray, Collider c, out float dist, out Vector3 normal)
        {
            Vector3 o = ray.origin, d = ray.direction, cc = c.WorldCenter;
            dist = 0f; normal = Vector3.up;
            if (c is SphereCollider s)
            {
                float r = s.WorldRadius;
                Vector3 m = o - cc;
                float bq = Vector3.Dot(m, d), cq = m.sqrMagnitude - r * r;
                if (cq <= 0f) return false; // starts inside
                float disc = bq * bq - cq;
                if (bq > 0f || disc < 0f) return false;
                dist = -bq - (float)Math.Sqrt(disc);
                normal = (ray.GetPoint(dist) - cc).normalized;
                return true;
            }
            // Box raycasts likewise ignore the collider's rotation, unlike Unity.
            Vector3 e = c.HalfExtents, min = cc - e, max = cc + e;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmin < 0f || axis < 0) return false; // behind, or starts inside
            dist = tmin;
            normal = Vector3.zero;
            normal[axis] = d[axis] > 0 ? -1f : 1f;
            return true;
        }
    }
}
