// A stand-in for the Unity engine, not the engine itself: 2D bodies and axis-aligned box colliders,
// with gravity, floors, trigger messages and OverlapCircle. No rotation, friction or bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;

        // Mass 1: the force acts for one fixed step.
        public void AddForce(Vector2 force) => velocity += force * Engine.FixedStep;
    }

    // A box of a size and offset, scaled by the object's scale.
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;

        internal float xMin, xMax, yMin, yMax;

        internal void Measure()
        {
            var s = transform.lossyScale;
            var p = transform.position;
            float x = p.x + offset.x * s.x, y = p.y + offset.y * s.y;
            float w = Math.Abs(size.x * s.x) / 2, h = Math.Abs(size.y * s.y) / 2;
            xMin = x - w; xMax = x + w; yMin = y - h; yMax = y + h;
        }

        internal bool Overlaps(Collider2D o) =>
            xMin < o.xMax - 1e-4f && xMax > o.xMin + 1e-4f && yMin < o.yMax - 1e-4f && yMax > o.yMin + 1e-4f;
    }

    public class BoxCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f;
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            var all = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            foreach (var c in all) c.Measure();
            return all;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float dx = point.x - Math.Clamp(point.x, c.xMin, c.xMax), dy = point.y - Math.Clamp(point.y, c.yMin, c.yMax);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        // Moves the dynamic bodies, stops them against the floors (solid colliders of objects
        // without a body), then sends the trigger messages.
        internal static void Step(float dt)
        {
            var colliders = Colliders();
            // Only solid colliders on objects without a Rigidbody2D stop a body in this stub. In
            // Unity, two dynamic bodies also collide with each other.
            var floors = colliders.Where(c => !c.isTrigger && c.GetComponent<Rigidbody2D>() is null).ToList();
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b && b.bodyType == RigidbodyType2D.Dynamic).ToList())
            {
                body.velocity.y += Gravity * body.gravityScale * dt;
                var own = body.gameObject.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled && !c.isTrigger);
                Move(body, own, floors, body.velocity.x * dt, 0);
                Move(body, own, floors, 0, body.velocity.y * dt);
            }
            colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // A pair counts here when either collider is a trigger, whether or not a body
                    // is involved. Unity sends trigger messages only when at least one of the two
                    // objects has a Rigidbody2D.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b)) now.Add((a, b));
                }
            }
            foreach (var pair in now) Tell(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList()) Tell(pair, "OnTriggerExit2D");
            contacts = now;
        }

        static void Move(Rigidbody2D body, Collider2D own, List<Collider2D> floors, float dx, float dy)
        {
            if (dx == 0 && dy == 0) return;
            var t = body.transform;
            t.position = t.position + new Vector3(dx, dy, 0);
            if (own is null) return;
            foreach (var f in floors)
            {
                own.Measure();
                if (!own.Overlaps(f)) continue;
                float push = dx > 0 ? f.xMin - own.xMax : dx < 0 ? f.xMax - own.xMin : dy > 0 ? f.yMin - own.yMax : f.yMax - own.yMin;
                t.position = t.position + (dx != 0 ? new Vector3(push, 0, 0) : new Vector3(0, push, 0));
                if (dx != 0) body.velocity.x = 0;
                else body.velocity.y = 0;
            }
        }

        // Each object's behaviours get the other's collider.
        static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            Send(pair.a.holder, message, pair.b);
            Send(pair.b.holder, message, pair.a);
        }

        static void Send(GameObject o, string message, Collider2D other)
        {
            if (!o.activeInHierarchy) return;
            foreach (var m in o.components.OfType<MonoBehaviour>().ToList()) Engine.Send(m, message, other);
        }
    }
}
