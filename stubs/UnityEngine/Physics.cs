// Stand-in for the Unity engine (not Unity's code): plain 2D physics. Bodies fall and move, colliders are circles
// and axis-aligned boxes, a pair that starts to touch gets OnCollisionEnter2D, and dynamic bodies are pushed out
// without bounce; what rests on the ground or on a resting stack ends each step at velocity exactly zero.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public sealed class Rigidbody2D : Component
    {
        [NonSerialized] Vector2 v;
        [NonSerialized] float w;
        [NonSerialized] internal Vector2 force;
        public float gravityScale = 1, mass = 1, angularDrag = 0.05f;
        public RigidbodyConstraints2D constraints;

        public Vector2 velocity { get => v; set => v = value; }
        public float angularVelocity { get => w; set => w = value; }
        public void AddForce(Vector2 f) => force += f;

        internal bool Frozen(RigidbodyConstraints2D c) => (constraints & c) == c;
        // Held on both axes, a body does not move for anything.
        internal float InverseMass => Frozen(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY) || mass <= 0 ? 0 : 1 / mass;
    }

    public abstract class Collider2D : Behaviour
    {
        static int count;
        [NonSerialized] internal int id = ++count;

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b;
                return null;
            }
        }
        internal Vector2 Center => transform.position;
        internal abstract Vector2 HalfSize { get; }   // a circle's radius in x
        internal abstract bool IsCircle { get; }
        internal bool Contains(Vector2 p) => Physics2D.Overlap(this, p, 0, out _, out _);
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool IsCircle => true;
        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Vector2(r, r);
            }
        }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool IsCircle => false;
        internal override Vector2 HalfSize
        {
            get
            {
                // The axis-aligned box around the turned one.
                Vector3 s = transform.lossyScale;
                float w = Math.Abs(size.x * s.x) / 2, h = Math.Abs(size.y * s.y) / 2, a = transform.eulerAngles.z * Mathf.Deg2Rad;
                float c = Math.Abs(Mathf.Cos(a)), n = Math.Abs(Mathf.Sin(a));
                // A turned box thus collides as its axis-aligned bound and can touch what Unity's
                // turned box would miss; the collider has no offset, only size and scale.
                return new Vector2(c * w + n * h, n * w + c * h);
            }
        }
    }

    public sealed class Collision2D
    {
        internal Collider2D other;
        // The other side: its body's object where it has one.
        public GameObject gameObject => (other.Body?.gameObject) ?? other.gameObject;
        public Transform transform => gameObject.transform;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Every touching pair uses these same values, whereas Unity takes friction and bounciness
        /// from the colliders' physics materials.
        /// </summary>
        const float Skin = 0.01f, Rest = 0.25f, Friction = 0.5f;
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        static (int, int) Key(Collider2D a, Collider2D b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        internal static void Clear()
        {
            touching.Clear();
            ignored.Clear();
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (a == null || b == null) return;
            if (ignore) ignored.Add(Key(a, b));
            else ignored.Remove(Key(a, b));
        }

        static IEnumerable<Collider2D> Colliders() =>
            World.objects.Where(o => o.Live).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c => Overlap(c, point, radius, out _, out _)).ToArray();

        // Does the collider touch the circle (point, radius)? normal points from the collider to the point.
        internal static bool Overlap(Collider2D c, Vector2 p, float radius, out Vector2 normal, out float depth)
        {
            Vector2 h = c.HalfSize, d = p - c.Center;
            if (c.IsCircle)
            {
                float m = d.magnitude;
                normal = m > 1e-6f ? d / m : new Vector2(0, 1);
                depth = h.x + radius - m;
                return depth >= 0;
            }
            Vector2 q = new Vector2(Mathf.Clamp(d.x, -h.x, h.x), Mathf.Clamp(d.y, -h.y, h.y));
            if (q != d)
            {
                Vector2 out_ = d - q;
                float m = out_.magnitude;
                normal = out_ / m;
                depth = radius - m;
                return depth >= 0;
            }
            float px = h.x - Math.Abs(d.x), py = h.y - Math.Abs(d.y);
            normal = px < py ? new Vector2(Math.Sign(d.x) == 0 ? 1 : Math.Sign(d.x), 0) : new Vector2(0, Math.Sign(d.y) == 0 ? 1 : Math.Sign(d.y));
            depth = Math.Min(px, py) + radius;
            return true;
        }

        // normal points from a to b; depth > 0 is overlap.
        static void Test(Collider2D a, Collider2D b, out Vector2 normal, out float depth)
        {
            if (b.IsCircle) { Overlap(a, b.Center, b.HalfSize.x, out normal, out depth); return; }
            if (a.IsCircle)
            {
                Overlap(b, a.Center, a.HalfSize.x, out normal, out depth);
                normal = -normal;
                return;
            }
            Vector2 d = b.Center - a.Center, ha = a.HalfSize, hb = b.HalfSize;
            float px = ha.x + hb.x - Math.Abs(d.x), py = ha.y + hb.y - Math.Abs(d.y);
            if (px < py) { normal = new Vector2(d.x < 0 ? -1 : 1, 0); depth = px; }
            else { normal = new Vector2(0, d.y < 0 ? -1 : 1); depth = py; }
        }

        struct Contact
        {
            public Collider2D a, b;
            public Rigidbody2D ra, rb;
        }

        internal static void Step()
        {
            const float dt = 0.02f;
            var bodies = World.objects.Where(o => o.Live).Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList();
            foreach (var r in bodies)
            {
                Vector2 v = r.velocity;
                // Gravity here is a fixed constant, not Unity's settable Physics2D.gravity.
                if (r.InverseMass > 0) v += gravity * (r.gravityScale * dt) + r.force * (dt / r.mass);
                r.force = Vector2.zero;
                v = Free(r, v);
                r.velocity = v;
                r.angularVelocity = r.Frozen(RigidbodyConstraints2D.FreezeRotation) ? 0 : r.angularVelocity / (1 + dt * r.angularDrag);
                r.transform.position += (Vector3)(v * dt);
                if (r.angularVelocity != 0) r.transform.Rotate(0, 0, r.angularVelocity * dt);
            }

            // Pairs that touch; those that start to touch get their messages before any response.
            var cols = Colliders().Select(c => (c, body: c.Body)).ToList();
            var pairs = new List<Contact>();
            var now = new HashSet<(int, int)>();
            var enter = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, ra) = cols[i];
                    var (b, rb) = cols[j];
                    if (ra == null && rb == null || ra == rb || ignored.Contains(Key(a, b))) continue;
                    Test(a, b, out _, out float depth);
                    if (depth < -Skin) continue;
                    pairs.Add(new Contact { a = a, b = b, ra = ra, rb = rb });
                    now.Add(Key(a, b));
                    // Only the start of contact is reported: there is no OnCollisionStay2D, no
                    // OnCollisionExit2D and no trigger collider, all of which Unity has.
                    if (!touching.Contains(Key(a, b))) enter.Add((a, b));
                }
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (a, b) in enter)
            {
                Enter(a, b);
                Enter(b, a);
            }

            for (int k = 0; k < 6; k++)
                foreach (var p in pairs) Resolve(p);
            Settle(pairs);
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            var c = new Collision2D { other = other };
            GameObject go = self.gameObject, body = self.Body?.gameObject;
            if (go.Live) World.SendAll(go, "OnCollisionEnter2D", c);
            if (body != null && body != go && body.Live) World.SendAll(body, "OnCollisionEnter2D", c);
        }

        static bool Alive(Contact p) => p.a.gameObject.Live && p.b.gameObject.Live && p.a.enabled && p.b.enabled
            && !ignored.Contains(Key(p.a, p.b));

        static float Inv(Rigidbody2D r) => r == null || r.destroyed ? 0 : r.InverseMass;

        static void Resolve(Contact p)
        {
            if (!Alive(p)) return;
            float ia = Inv(p.ra), ib = Inv(p.rb);
            if (ia + ib == 0) return;
            Test(p.a, p.b, out Vector2 n, out float depth);
            if (depth <= 0) return;
            Vector2 move = n * (depth / (ia + ib));
            if (ia > 0) p.ra.transform.position += (Vector3)Free(p.ra, -move * ia);
            if (ib > 0) p.rb.transform.position += (Vector3)Free(p.rb, move * ib);

            Vector2 va = ia > 0 ? p.ra.velocity : Vector2.zero, vb = ib > 0 ? p.rb.velocity : Vector2.zero;
            float vn = Vector2.Dot(vb - va, n);
            if (vn >= 0) return;
            float j = -vn / (ia + ib);
            Vector2 t = new Vector2(-n.y, n.x);
            float jt = Mathf.Clamp(-Vector2.Dot(vb - va, t) / (ia + ib), -Friction * j, Friction * j);
            // The impulse acts through the body centres, so contacts and friction never start a
            // body spinning, unlike Unity, where off-centre contacts give torque.
            Vector2 impulse = n * j + t * jt;
            if (ia > 0) p.ra.velocity = Free(p.ra, va - impulse * ia);
            if (ib > 0) p.rb.velocity = Free(p.rb, vb + impulse * ib);
        }

        // A frozen axis neither moves nor keeps speed.
        static Vector2 Free(Rigidbody2D r, Vector2 v)
        {
            if (r.Frozen(RigidbodyConstraints2D.FreezePositionX)) v.x = 0;
            if (r.Frozen(RigidbodyConstraints2D.FreezePositionY)) v.y = 0;
            return v;
        }

        // Slow bodies held up by the ground or by a resting body settle, from the bottom up.
        static void Settle(List<Contact> pairs)
        {
            var resting = new HashSet<Rigidbody2D>();
            bool more = true;
            while (more)
            {
                more = false;
                foreach (var p in pairs)
                {
                    if (!Alive(p)) continue;
                    Test(p.a, p.b, out Vector2 n, out float depth);
                    if (depth < -Skin) continue;
                    more |= Held(p.rb, p.ra, n, resting) | Held(p.ra, p.rb, -n, resting);
                }
            }
            foreach (var r in resting)
            {
                r.velocity = Vector2.zero;
                r.angularVelocity = 0;
            }
        }

        // up: from the support to the body.
        static bool Held(Rigidbody2D body, Rigidbody2D support, Vector2 up, HashSet<Rigidbody2D> resting)
        {
            if (body == null || Inv(body) == 0 || resting.Contains(body) || up.y <= 0.5f) return false;
            if (body.gravityScale == 0 || body.velocity.magnitude >= Rest) return false;
            if (support != null && Inv(support) > 0 && !resting.Contains(support)) return false;
            resting.Add(body);
            return true;
        }
    }
}
