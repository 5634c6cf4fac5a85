// Stand-in for the Unity engine (not Unity's code): plain 2D physics. Bodies fall under gravity and
// stop on top of solid colliders; overlapping triggers send OnTriggerEnter2D / OnTriggerStay2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        internal float mass = 1;
        public float gravityScale = 1;

        /// <summary>An impulse over one fixed step: force / mass * 0.02 s.</summary>
        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public bool usedByEffector;
        public Vector2 offset;

        public abstract Bounds bounds { get; }

        /// <summary>The body this collider moves with: on its own object or a parent.</summary>
        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D r = t.gameObject.GetComponent<Rigidbody2D>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        internal Vector3 Center => transform.position + new Vector3(offset.x * transform.lossyScale.x, offset.y * transform.lossyScale.y);

        internal virtual bool Overlaps(Collider2D other) => bounds.Intersects(other.bounds) && (!(other is CircleCollider2D) || other.Overlaps(this));

        internal virtual bool OverlapsCircle(Vector2 point, float radius)
        {
            Bounds b = bounds;
            float dx = Math.Max(b.min.x - point.x, Math.Max(0, point.x - b.max.x));
            float dy = Math.Max(b.min.y - point.y, Math.Max(0, point.y - b.max.y));
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        Vector2? explicitSize;

        /// <summary>Until set, the box fits the sprite of the object's SpriteRenderer, as Unity does when it is added.</summary>
        public Vector2 size
        {
            get
            {
                // The sprite size is read on every get until size is set, so a later sprite change
                // resizes the box; Unity fits it once, when the collider is added.
                if (explicitSize.HasValue) return explicitSize.Value;
                SpriteRenderer r = gameObject.GetComponent<SpriteRenderer>();
                return r != null && r.sprite != null ? r.sprite.size : new Vector2(1, 1);
            }
            set => explicitSize = value;
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(Center, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));

        public override Bounds bounds => new Bounds(Center, new Vector3(WorldRadius * 2, WorldRadius * 2));

        internal override bool Overlaps(Collider2D other) => other.OverlapsCircle(Center, WorldRadius);

        internal override bool OverlapsCircle(Vector2 point, float r) => ((Vector3)((Vector2)Center - point)).sqrMagnitude <= (r + WorldRadius) * (r + WorldRadius);
    }

    /// <summary>Only switched on and off by src/; it has no shape here.</summary>
    public class EdgeCollider2D : Collider2D
    {
        public override Bounds bounds => new Bounds(Center, Vector3.zero);
        internal override bool Overlaps(Collider2D other) => false;
        internal override bool OverlapsCircle(Vector2 point, float radius) => false;
    }

    /// <summary>A one-way platform; every solid collider here is already landed on from above only.</summary>
    public class PlatformEffector2D : Behaviour { }

    public struct LayerMask
    {
        internal int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        /// <summary>Unity's built-in layer names; any other name gives -1.</summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(builtIn, layerName) is int i && i >= 0 && layerName != null ? i : -1;
    }

    public static class Physics2D
    {
        internal static Vector2 gravity = new Vector2(0, -9.81f);
        const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders(int layerMask = -1) => Engine.objects
            .Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
            .SelectMany(g => g.components.OfType<Collider2D>())
            .Where(c => c.enabled && !c.destroyed).ToList();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Colliders(layerMask).Where(c => c.OverlapsCircle(point, radius)).ToArray();

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) =>
            Colliders(layerMask).FirstOrDefault(c => c.OverlapsCircle(point, 0));

        internal static void Clear() => touching.Clear();

        /// <summary>One fixed step: gravity, drag, motion, landing on solid colliders, then trigger messages.</summary>
        internal static void Simulate(float dt)
        {
            // Bodies only land on the tops of solid colliders while moving down; there are no side
            // or ceiling contacts, friction, bounce or rotation as in Unity, and
            // OnCollisionEnter2D is never sent.
            List<Collider2D> all = Colliders();
            Dictionary<Collider2D, Rigidbody2D> bodyOf = all.ToDictionary(c => c, c => c.attachedRigidbody);
            foreach (Rigidbody2D body in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                body.velocity += gravity * body.gravityScale * dt;
                body.velocity *= 1f / (1f + dt * body.drag);
                List<Collider2D> own = all.Where(c => !c.isTrigger && bodyOf[c] == body).ToList();
                float bottom = own.Count > 0 ? own.Min(c => c.bounds.min.y) : 0;
                body.transform.position += (Vector3)(body.velocity * dt);
                if (own.Count == 0 || body.velocity.y > 0) continue;
                float left = own.Min(c => c.bounds.min.x), right = own.Max(c => c.bounds.max.x), newBottom = own.Min(c => c.bounds.min.y);
                float? top = null;
                foreach (Collider2D c in all.Where(c => !c.isTrigger && bodyOf[c] != body))
                {
                    Bounds b = c.bounds;
                    if (b.max.x > left && b.min.x < right && b.max.y <= bottom + 1e-4f && b.max.y >= newBottom && (top == null || b.max.y > top)) top = b.max.y;
                }
                if (top.HasValue)
                {
                    body.transform.position += new Vector3(0, top.Value - newBottom);
                    body.velocity = new Vector2(body.velocity.x, 0);
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            var bodies = new HashSet<Collider2D>(all.Where(c => bodyOf[c] != null));
            for (int i = 0; i < all.Count; i++)
            {
                if (!bodies.Contains(all[i])) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (j == i || (j < i && bodies.Contains(b))) continue;
                    if ((a.isTrigger || b.isTrigger) && bodyOf[a] != bodyOf[b] && a.Overlaps(b)) now.Add((a, b));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                string message = touching.Contains((a, b)) || touching.Contains((b, a)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                if (!a.destroyed && !b.destroyed) Engine.SendMessage(a.gameObject, message, b);
                if (!a.destroyed && !b.destroyed) Engine.SendMessage(b.gameObject, message, a);
            }
            // Pairs that stop overlapping just drop out of the set; no OnTriggerExit2D is sent,
            // though Unity sends it.
            touching = now;
        }
    }
}
