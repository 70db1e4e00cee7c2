// Stand-in for the Unity engine: plain 2D physics. Colliders are boxes by their bounds (box,
// circle, polygon and edge alike); rays, linecasts and circle overlaps test enabled colliders
// on active objects whose layer is in the mask, nearest hit first. Each fixed step moves the
// dynamic bodies under gravity, stops them against solid colliders and sends the trigger and
// collision messages. The 3D Collider/BoxCollider pair sends OnTriggerEnter/Exit the same way.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Player", "Enemy", "Obstacle", "Wall", "Platform" };
        internal static List<string> layers = new List<string>(names);
        public static int NameToLayer(string layerName) { return layers.IndexOf(layerName); }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody2D>(); } }
        internal virtual Vector2 LocalSize { get { return Vector2.zero; } }
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 center = transform.TransformPoint(new Vector3(offset.x, offset.y, 0));
                Vector2 size = LocalSize;
                // Rotation is left out: the local size is only scaled, so a rotated collider keeps
                // its unrotated width and height here, whereas Unity's bounds enclose the rotated
                // shape.
                return new Bounds(center, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
        internal bool Live { get { return !destroyed && enabledField && gameObject.activeInHierarchy; } }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize { get { return size; } }
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// Each axis of the scale is applied on its own, so an unevenly scaled circle becomes an
        /// oblong box here; Unity scales a circle collider by the larger of the two axes and keeps
        /// it round.
        /// </summary>
        internal override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }
    }
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        internal override Vector2 LocalSize { get { return Extent(points); } }
        internal static Vector2 Extent(Vector2[] pts)
        {
            if (pts == null || pts.Length == 0) return Vector2.zero;
            return new Vector2(pts.Max(p => p.x) - pts.Min(p => p.x), pts.Max(p => p.y) - pts.Min(p => p.y));
        }
    }
    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        internal override Vector2 LocalSize { get { return PolygonCollider2D.Extent(points); } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public bool simulated = true;
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode2D.Impulse ? force / mass : force * (Time.fixedDeltaTime / mass);
        }
    }

    public class SpringJoint2D : Behaviour { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector2 gravity = new Vector2(0, -9.81f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestDistance = float.MaxValue;
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in Host.physics.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // Every collider, circles and polygons too, is hit against its bounding box, so a
                // ray crossing a circle's corner region hits here though it misses the circle in
                // Unity.
                if (RayBox(origin, dir, c.bounds, distance, out float d, out Vector2 n) && d < bestDistance)
                {
                    bestDistance = d;
                    best = new RaycastHit2D { collider = c, distance = d, point = origin + dir * d, normal = n};
                }
            }
            return best;
        }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end) { return Linecast(start, end, DefaultRaycastLayers); }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            return Raycast(start, end - start, (end - start).magnitude, layerMask);
        }
        public static Collider2D OverlapCircle(Vector2 point, float radius) { return OverlapCircle(point, radius, DefaultRaycastLayers); }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Host.physics.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float dx = point.x - Mathf.Clamp(point.x, b.min.x, b.max.x), dy = point.y - Mathf.Clamp(point.y, b.min.y, b.max.y);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }
        public static void IgnoreCollision(Collider2D a, Collider2D b) { IgnoreCollision(a, b, true); }
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            if (a == null || b == null) return;
            // Only the solid push-apart in Step reads this set; the pair still sends trigger
            // messages here, unlike Unity, where an ignored pair sends none.
            if (ignore) Host.physics.ignored.Add(Physics2DWorld.Key(a, b)); else Host.physics.ignored.Remove(Physics2DWorld.Key(a, b));
        }

        // Slab test of a ray against a box; a start inside the box hits at distance 0.
        static bool RayBox(Vector2 o, Vector2 d, Bounds b, float maxDistance, out float dist, out Vector2 normal)
        {
            dist = 0; normal = -d;
            float tMin = 0, tMax = maxDistance;
            Vector2 nMin = -d;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
                if (Mathf.Abs(da) < 1e-8f) { if (oa < lo || oa > hi) return false; continue; }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                Vector2 n = axis == 0 ? new Vector2(-Mathf.Sign(da), 0) : new Vector2(0, -Mathf.Sign(da));
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tMin) { tMin = t1; nMin = n; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            dist = tMin; normal = nMin;
            return true;
        }
    }

    // The stand-in's physics world: overlaps and contacts from the last step.
    class Physics2DWorld
    {
        internal HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        Dictionary<(int, int), (Collider2D, Collider2D)> triggers = new Dictionary<(int, int), (Collider2D, Collider2D)>();
        Dictionary<(int, int), (Collider2D, Collider2D)> contacts = new Dictionary<(int, int), (Collider2D, Collider2D)>();
        Dictionary<(int, int), (Collider, Collider)> triggers3D = new Dictionary<(int, int), (Collider, Collider)>();

        internal static (int, int) Key(Object a, Object b) { int x = a.GetInstanceID(), y = b.GetInstanceID(); return x < y ? (x, y) : (y, x); }

        internal List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Host.objects)
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is Collider2D col && col.enabledField && !col.destroyed) list.Add(col);
            return list;
        }

        // The dynamic, simulated bodies on active objects.
        static List<Rigidbody2D> Bodies()
        {
            List<Rigidbody2D> list = new List<Rigidbody2D>();
            foreach (GameObject go in Host.objects.ToArray())
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is Rigidbody2D rb && !rb.destroyed && !rb.isKinematic && rb.simulated) list.Add(rb);
            return list;
        }

        internal void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            foreach (Rigidbody2D rb in Bodies())
            {
                rb.velocity += gravity(rb) * dt;
                if (rb.drag > 0) rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
                rb.transform.position += (Vector3)(rb.velocity * dt);
                foreach (Collider2D c in all)
                {
                    if (c.isTrigger || c.attachedRigidbody != rb) continue;
                    foreach (Collider2D other in all)
                    {
                        if (other.isTrigger || other.attachedRigidbody == rb || ignored.Contains(Key(c, other))) continue;
                        Bounds a = c.bounds, b = other.bounds;
                        if (!Overlap(a, b)) continue;
                        float pushX = a.center.x < b.center.x ? b.min.x - a.max.x : b.max.x - a.min.x;
                        float pushY = a.center.y < b.center.y ? b.min.y - a.max.y : b.max.y - a.min.y;
                        Vector2 normal;
                        if (Mathf.Abs(pushY) <= Mathf.Abs(pushX)) { rb.transform.position += new Vector3(0, pushY, 0); rb.velocity = new Vector2(rb.velocity.x, 0); normal = new Vector2(0, Mathf.Sign(pushY)); }
                        else { rb.transform.position += new Vector3(pushX, 0, 0); rb.velocity = new Vector2(0, rb.velocity.y); normal = new Vector2(Mathf.Sign(pushX), 0); }
                        var key = Key(c, other);
                        if (!contacts.ContainsKey(key))
                        {
                            contacts[key] = (c, other);
                            Vector2 point = new Vector2(Mathf.Clamp(a.center.x, b.min.x, b.max.x), Mathf.Clamp(a.center.y, b.min.y, b.max.y));
                            SendCollision("OnCollisionEnter2D", c, other, point, normal);
                            SendCollision("OnCollisionEnter2D", other, c, point, -normal);
                        }
                    }
                }
            }
            foreach (var pair in contacts.ToArray())
            {
                (Collider2D a, Collider2D b) = pair.Value;
                if (a.Live && b.Live && Touching(a.bounds, b.bounds)) continue;
                contacts.Remove(pair.Key);
                if (a.Live) SendCollision("OnCollisionExit2D", a, b, Vector2.zero, Vector2.zero);
                if (b.Live) SendCollision("OnCollisionExit2D", b, a, Vector2.zero, Vector2.zero);
            }
            all = Colliders();
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (!(a.isTrigger || b.isTrigger) || (a.attachedRigidbody == null && b.attachedRigidbody == null)) continue;
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (!Overlap(a.bounds, b.bounds)) continue;
                    var key = Key(a, b);
                    now.Add(key);
                    if (!triggers.ContainsKey(key))
                    {
                        triggers[key] = (a, b);
                        // Both sides hear of the contact, even if the first switches its collider off.
                        Host.Send(a.gameObject, "OnTriggerEnter2D", true, b);
                        if (!b.destroyed && b.gameObject.activeInHierarchy) Host.Send(b.gameObject, "OnTriggerEnter2D", true, a);
                    }
                    else
                    {
                        Host.Send(a.gameObject, "OnTriggerStay2D", true, b);
                        Host.Send(b.gameObject, "OnTriggerStay2D", true, a);
                    }
                }
            foreach (var pair in triggers.ToArray())
                if (!now.Contains(pair.Key)) EndTrigger(pair.Key);
            Step3D();
        }

        static Vector2 gravity(Rigidbody2D rb) { return Physics2D.gravity * rb.gravityScale; }
        static bool Overlap(Bounds a, Bounds b) { return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y; }
        static bool Touching(Bounds a, Bounds b) { return a.min.x <= b.max.x + 0.01f && a.max.x >= b.min.x - 0.01f && a.min.y <= b.max.y + 0.01f && a.max.y >= b.min.y - 0.01f; }

        void SendCollision(string message, Collider2D self, Collider2D other, Vector2 point, Vector2 normal)
        {
            Collision2D col = new Collision2D { collider = other, otherCollider = self,
                contacts = new[] { new ContactPoint2D { point = point, normal = normal, collider = other, otherCollider = self } } };
            Host.Send(self.gameObject, message, true, col);
        }

        void EndTrigger((int, int) key)
        {
            (Collider2D a, Collider2D b) = triggers[key];
            triggers.Remove(key);
            if (a.gameObject.activeInHierarchy && !a.destroyed) Host.Send(a.gameObject, "OnTriggerExit2D", true, b);
            if (b.gameObject.activeInHierarchy && !b.destroyed) Host.Send(b.gameObject, "OnTriggerExit2D", true, a);
        }

        // A collider switched off, or an object deactivated: its overlaps end with an exit.
        internal void EndOverlaps(Collider2D c)
        {
            foreach (var pair in triggers.ToArray())
                if (pair.Value.Item1 == (object)c || pair.Value.Item2 == (object)c)
                {
                    triggers.Remove(pair.Key);
                    Collider2D other = pair.Value.Item1 == (object)c ? pair.Value.Item2 : pair.Value.Item1;
                    if (other.gameObject.activeInHierarchy && !other.destroyed) Host.Send(other.gameObject, "OnTriggerExit2D", true, c);
                }
        }
        internal void EndOverlaps(GameObject go)
        {
            foreach (var pair in triggers.ToArray())
            {
                (Collider2D a, Collider2D b) = pair.Value;
                bool aIn = a.transform.IsChildOf(go.transform), bIn = b.transform.IsChildOf(go.transform);
                if (!aIn && !bIn) continue;
                triggers.Remove(pair.Key);
                if (!aIn && a.gameObject.activeInHierarchy) Host.Send(a.gameObject, "OnTriggerExit2D", true, b);
                if (!bIn && b.gameObject.activeInHierarchy) Host.Send(b.gameObject, "OnTriggerExit2D", true, a);
            }
        }

        void Step3D()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in Host.objects)
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is Collider col && col.enabled && !col.destroyed) all.Add(col);
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // No Rigidbody is needed on either side here, unlike Unity, which sends 3D
                    // trigger messages only when one of the pair has a Rigidbody; OnTriggerStay is
                    // never sent either.
                    if (!(a.isTrigger || b.isTrigger) || !a.bounds.Intersects(b.bounds)) continue;
                    var key = Key(a, b);
                    now.Add(key);
                    if (triggers3D.ContainsKey(key)) continue;
                    triggers3D[key] = (a, b);
                    Host.Send(a.gameObject, "OnTriggerEnter", true, b);
                    Host.Send(b.gameObject, "OnTriggerEnter", true, a);
                }
            foreach (var pair in triggers3D.ToArray())
            {
                if (now.Contains(pair.Key)) continue;
                triggers3D.Remove(pair.Key);
                (Collider a, Collider b) = pair.Value;
                if (a.gameObject.activeInHierarchy && !a.destroyed) Host.Send(a.gameObject, "OnTriggerExit", true, b);
                if (b.gameObject.activeInHierarchy && !b.destroyed) Host.Send(b.gameObject, "OnTriggerExit", true, a);
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
            }
        }
    }
}
