// Stand-in for Unity's 2D physics as the game uses it: trigger colliders (BoxCollider2D, CircleCollider2D) that send
// OnTriggerEnter2D / OnTriggerStay2D / OnTriggerExit2D, and Rigidbody2D moving by its velocity. No forces, no gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 p = transform.position;
                return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => touching.Clear();

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
                if (body.velocity.x != 0f || body.velocity.y != 0f)
                    body.transform.position += (Vector3)(body.velocity * dt);

            var colliders = Engine.Live<Collider2D>();
            var roots = colliders.Select(c => c.transform.root).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two overlapping colliders under different roots report to each other
                    // here, with no Rigidbody2D and no isTrigger flag needed, while Unity sends
                    // trigger messages only when at least one of the pair has a Rigidbody2D;
                    // colliders sharing a root never meet here, though Unity lets them meet under
                    // separate bodies.
                    if (roots[i] == roots[j] || !Overlap(colliders[i], colliders[j]))
                        continue;
                    var pair = (colliders[i], colliders[j]);
                    now.Add(pair);
                    if (!touching.Contains(pair))
                        entered.Add(pair);
                }
            }
            var stayed = touching.Where(now.Contains).ToList();
            var exited = touching.Where(p => !now.Contains(p)).ToList();
            touching = now;
            foreach (var (a, b) in exited)
                Send(a, b, "OnTriggerExit2D");
            foreach (var (a, b) in entered)
                Send(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in stayed)
                Send(a, b, "OnTriggerStay2D");
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            Deliver(a, b, message);
            Deliver(b, a, message);
        }

        /// <summary>To the scripts on the collider's object and, where it has no Rigidbody2D, on the parent that holds one.</summary>
        static void Deliver(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy)
                return;
            var receivers = self.gameObject.GetComponents<MonoBehaviour>().ToList();
            if (self.GetComponent<Rigidbody2D>() == null)
            {
                Rigidbody2D body = self.transform.parent?.GetComponentInParent<Rigidbody2D>();
                if (body != null)
                    receivers.AddRange(body.GetComponents<MonoBehaviour>());
            }
            foreach (MonoBehaviour r in receivers)
                Engine.CallMessage(r, message, other);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return Vector2.Distance(ca.Center, cb.Center) < ca.WorldRadius + cb.WorldRadius;
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
            {
                Vector2 d = ba.Center - bb.Center, h = ba.HalfSize + bb.HalfSize;
                return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y;
            }
            BoxCollider2D box = a as BoxCollider2D ?? b as BoxCollider2D;
            CircleCollider2D circle = a as CircleCollider2D ?? b as CircleCollider2D;
            if (box == null || circle == null)
                return false;
            Vector2 c = circle.Center, bc = box.Center, hs = box.HalfSize;
            float nx = Mathf.Clamp(c.x, bc.x - hs.x, bc.x + hs.x), ny = Mathf.Clamp(c.y, bc.y - hs.y, bc.y + hs.y);
            return Vector2.Distance(c, new Vector2(nx, ny)) < circle.WorldRadius;
        }
    }
}
