// Stand-in for the Unity engine's 2D physics (UnityEngine): box colliders, falling bodies that rest
// on the first box below them, trigger messages and ray casts. No rotation is ever used.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal Rect2 Bounds()
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            float cx = p.x + s.x * offset.x, cy = p.y + s.y * offset.y;
            float hx = Math.Abs(s.x * size.x) / 2, hy = Math.Abs(s.y * size.y) / 2;
            return new Rect2 { xMin = cx - hx, xMax = cx + hx, yMin = cy - hy, yMax = cy + hy };
        }
    }

    internal struct Rect2
    {
        public float xMin, xMax, yMin, yMax;
        public float yCenter { get { return (yMin + yMax) / 2; } }
        public bool SharesX(Rect2 o) { return o.xMin < xMax && o.xMax > xMin; }
        public bool Overlaps(Rect2 o) { return SharesX(o) && o.yMin < yMax && o.yMax > yMin; }
        public bool Contains(Vector2 p) { return p.x >= xMin && p.x <= xMax && p.y >= yMin && p.y <= yMax; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform { get { return collider?.transform; } }
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Eps = 1e-4f;
        internal static readonly Dictionary<BoxCollider2D, HashSet<BoxCollider2D>> contacts = new Dictionary<BoxCollider2D, HashSet<BoxCollider2D>>();

        /// <summary>
        /// Only enabled, non-trigger BoxCollider2D boxes are cast against or landed on, unlike
        /// Unity, whose queries hit trigger colliders by default and which also handles other
        /// collider shapes.
        /// </summary>
        static List<BoxCollider2D> Solids() { return Host.FindAll<BoxCollider2D>().Where(b => b.enabled && !b.isTrigger).ToList(); }

        /// <summary>A zero direction gives the box holding the origin; any other the nearest box along
        /// the ray within the distance. Trigger boxes are never hit.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            float len = direction.magnitude;
            foreach (BoxCollider2D box in Solids())
            {
                Rect2 r = box.Bounds();
                float t;
                if (r.Contains(origin)) t = 0;
                else if (len == 0) continue;
                else
                {
                    Vector2 d = direction * (1 / len);
                    float tMin = 0, tMax = distance;
                    if (!Slab(origin.x, d.x, r.xMin, r.xMax, ref tMin, ref tMax) || !Slab(origin.y, d.y, r.yMin, r.yMax, ref tMin, ref tMax)) continue;
                    t = tMin;
                }
                if (t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { collider = box, point = len == 0 ? origin : origin + direction * (t / len) };
                }
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }

        /// <summary>Bodies fall under gravity and rest on the first enabled non-trigger box below them
        /// that shares their x range; then each trigger box learns what entered, stayed and left.</summary>
        internal static void Step(float dt)
        {
            List<BoxCollider2D> solids = Solids();
            // Bodies are stopped only when moving downward, by boxes below them; sideways movement
            // is never blocked, unlike Unity.
            foreach (Rigidbody2D body in Host.FindAll<Rigidbody2D>().OrderBy(b => b.transform.position.y).ToList())
            {
                Vector2 v = body.velocity;
                v.y += Gravity * body.gravityScale * dt;
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                float dy = v.y * dt;
                if (own != null && solids.Contains(own))
                {
                    Rect2 r = own.Bounds();
                    bool resting = false;
                    float floor = float.NegativeInfinity;
                    foreach (BoxCollider2D other in solids)
                    {
                        if (other == own) continue;
                        Rect2 o = other.Bounds();
                        if (!o.SharesX(r)) continue;
                        if (o.yCenter < r.yCenter && o.yMax >= r.yMin - Eps && o.yMin < r.yMax) resting = true;
                        else if (o.yMax <= r.yMin + Eps) floor = Math.Max(floor, o.yMax);
                    }
                    if (resting && v.y <= 0) { v.y = 0; dy = 0; }
                    else if (dy < 0 && r.yMin + dy <= floor) { dy = floor - r.yMin; v.y = 0; }
                }
                body.velocity = v;
                body.transform.position = body.transform.position + new Vector3(v.x * dt, dy, 0);
            }

            var placed = solids.Select(s => (box: s, bounds: s.Bounds())).ToList();
            // Messages go only to the trigger's own object, and any enabled solid box counts even
            // without a Rigidbody2D, unlike Unity, which also messages the other object and needs
            // a Rigidbody2D on one side.
            foreach (BoxCollider2D trigger in Host.FindAll<BoxCollider2D>().Where(b => b.enabled && b.isTrigger).ToList())
            {
                Rect2 r = trigger.Bounds();
                var now = new HashSet<BoxCollider2D>(placed.Where(s => s.bounds.Overlaps(r)).Select(s => s.box));
                contacts.TryGetValue(trigger, out HashSet<BoxCollider2D> before);
                before ??= new HashSet<BoxCollider2D>();
                foreach (BoxCollider2D s in before.Where(s => !now.Contains(s)).ToList()) Host.SendToObject(trigger.gameObject, "OnTriggerExit2D", s);
                foreach (BoxCollider2D s in now.Where(s => !before.Contains(s))) Host.SendToObject(trigger.gameObject, "OnTriggerEnter2D", s);
                foreach (BoxCollider2D s in now.Where(s => before.Contains(s))) Host.SendToObject(trigger.gameObject, "OnTriggerStay2D", s);
                contacts[trigger] = now;
            }
            foreach (BoxCollider2D gone in contacts.Keys.Where(t => t.destroyed).ToList()) contacts.Remove(gone);
        }
    }
}
