// Stand-in for the Unity engine's 2D physics, reduced to the contacts that the scripts rest on: once per fixed step,
// two active colliders (circle, box; sizes scaled by the transform) that overlap send OnTriggerStay2D when one is a
// trigger, or OnCollisionEnter2D when they first touch and neither is. Bodies don't move by themselves.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public bool simulated { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void MovePosition(Vector2 p) => position = p;
        /// <summary>
        /// Forces do nothing in this stub, unlike Unity, where they change the body's velocity in
        /// the physics step.
        /// </summary>
        public void AddForce(Vector2 f) { }
        public void AddForce(Vector2 f, ForceMode2D mode) { }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal Vector2 Center => transform.TransformPoint(offset);
        internal Vector2 Scale { get { var s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius => radius * Mathf.Max(Scale.x, Scale.y);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal Vector2 Half => new Vector2(size.x * Scale.x / 2, size.y * Scale.y / 2);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static bool Live(Collider2D c)
        {
            if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy) return false;
            var body = c.attachedRigidbody;
            return body == null || body.simulated;
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                float r = ca.WorldRadius + cb.WorldRadius;
                return (ca.Center - cb.Center).sqrMagnitude < r * r;
            }
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
            {
                Vector2 d = ba.Center - bb.Center, h = ba.Half + bb.Half;
                return Mathf.Abs(d.x) < h.x && Mathf.Abs(d.y) < h.y;
            }
            var circle = (a as CircleCollider2D) ?? (CircleCollider2D)b;
            var box = (a as BoxCollider2D) ?? (BoxCollider2D)b;
            if (circle == null || box == null) return false;
            Vector2 c = circle.Center, bc = box.Center, half = box.Half;
            var nearest = new Vector2(Mathf.Clamp(c.x, bc.x - half.x, bc.x + half.x), Mathf.Clamp(c.y, bc.y - half.y, bc.y + half.y));
            return (c - nearest).sqrMagnitude < circle.WorldRadius * circle.WorldRadius;
        }

        internal static void Step()
        {
            var all = Engine.objects.ToArray().Where(go => !go.destroyed && go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider2D>()).Where(Live).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var events = new List<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    now.Add((a, b));
                    if (trigger) events.Add((a, b, true));
                    else if (!touching.Contains((a, b))) events.Add((a, b, false));
                }
            touching = now;
            foreach (var (a, b, trigger) in events)
            {
                if (trigger)
                {
                    Send(a, "OnTriggerStay2D", b);
                    Send(b, "OnTriggerStay2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { collider = b, otherCollider = a });
                    Send(b, "OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = b });
                }
            }
        }

        static void Send(Collider2D to, string message, object arg)
        {
            if (!Live(to)) return;
            foreach (var mb in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed && mb.enabled && mb.awoken) Engine.Message(mb, message, arg);
        }
    }
}
