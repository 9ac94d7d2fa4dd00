// Stand-in for Unity's Physics2D, plain: bodies fall with gravity, colliders are boxes, contacts and OnCollisionEnter2D; no rotation physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
        /// <summary>
        /// Nothing in this stub reads friction, unlike Unity, which applies it at contacts between
        /// colliders.
        /// </summary>
        public float friction = 0.4f;
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float angularVelocity;
        public float angularDrag = 0.05f;
        public float gravityScale = 1f;
        public bool simulated = true;
        public bool freezeRotation;
        public PhysicsMaterial2D sharedMaterial;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
        public Collider2D collider;
        public Collider2D otherCollider;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Collider2D otherCollider;
        public ContactPoint2D[] contacts;
        public Vector2 relativeVelocity;
        public GameObject gameObject => collider ? collider.gameObject : null;
        public Rigidbody2D rigidbody => collider ? collider.attachedRigidbody : null;
    }

    public abstract class Collider2D : Behaviour
    {
        public PhysicsMaterial2D sharedMaterial;
        public bool isTrigger;
        [NonSerialized] internal List<ContactPoint2D> contacts = new List<ContactPoint2D>();

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal abstract IEnumerable<Vector2> LocalPoints();

        /// <summary>The world box around the collider's points.</summary>
        public Bounds bounds
        {
            get
            {
                var pts = LocalPoints().Select(p => (Vector2)transform.TransformPoint(p)).ToArray();
                if (pts.Length == 0) return new Bounds(transform.position, Vector3.zero);
                float minX = pts.Min(p => p.x), maxX = pts.Max(p => p.x), minY = pts.Min(p => p.y), maxY = pts.Max(p => p.y);
                return new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2), new Vector3(maxX - minX, maxY - minY));
            }
        }

        public int GetContacts(ContactPoint2D[] results)
        {
            int n = Math.Min(results.Length, contacts.Count);
            for (int i = 0; i < n; i++) results[i] = contacts[i];
            return n;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        /// <summary>
        /// Always one path here, and GetPath ignores its index and returns the same points, unlike
        /// Unity, where a polygon can hold several paths and an index out of range throws.
        /// </summary>
        public int pathCount => 1;
        public Vector2[] GetPath(int index) => points;
        internal override IEnumerable<Vector2> LocalPoints() => points;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        internal override IEnumerable<Vector2> LocalPoints()
        {
            yield return offset - size / 2;
            yield return offset + size / 2;
            yield return offset + new Vector2(size.x, -size.y) / 2;
            yield return offset + new Vector2(-size.x, size.y) / 2;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        /// <summary>
        /// No step in this stub reads these iteration, sleep, speed or correction settings, unlike
        /// Unity, whose solver uses them.
        /// </summary>
        public static int positionIterations = 3, velocityIterations = 8;
        public static float linearSleepTolerance = 0.01f, angularSleepTolerance = 2f, timeToSleep = 0.5f;
        public static float maxTranslationSpeed = 100f, maxLinearCorrection = 0.2f;
        const int SubSteps = 4;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> inside = new HashSet<(Collider2D, Collider2D)>();

        static Physics2D() { EngineLoop.physicsStep = Step; }

        static bool Solid(Collider2D c) => c && c.isActiveAndEnabled && !c.isTrigger && (c.attachedRigidbody == null || c.attachedRigidbody.simulated);

        static void Step(float dt)
        {
            var colliders = Object.FindAll<Collider2D>().Where(Solid).ToList();
            // Only dynamic bodies move here: a kinematic body keeps its position whatever its
            // velocity, unlike Unity, which moves kinematic bodies by their velocity.
            var bodies = Object.FindAll<Rigidbody2D>().Where(b => b && b.simulated && b.gameObject.activeInHierarchy && b.bodyType == RigidbodyType2D.Dynamic).ToList();
            foreach (var body in bodies)
            {
                body.velocity += gravity * body.gravityScale * dt;
                float spin = body.freezeRotation ? 0 : body.angularVelocity * dt;
                if (spin != 0) body.transform.Rotate(Vector3.forward, spin);
                body.angularVelocity *= Math.Max(0, 1 - body.angularDrag * dt);
                var own = body.GetComponentsInChildren<Collider2D>().Where(Solid).ToList();
                for (int i = 0; i < SubSteps; i++)
                {
                    body.transform.position += (Vector3)(body.velocity * (dt / SubSteps));
                    foreach (var mine in own)
                        foreach (var other in colliders)
                            if (!own.Contains(other)) Resolve(body, mine, other);
                }
            }
            FindContacts(colliders);
            FindTriggers(bodies);
        }

        /// <summary>OnTriggerEnter2D, to both sides, when a dynamic body's collider first overlaps a trigger.</summary>
        static void FindTriggers(List<Rigidbody2D> bodies)
        {
            var triggers = Object.FindAll<Collider2D>().Where(c => c && c.isActiveAndEnabled && c.isTrigger).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in bodies)
                foreach (var mine in body.GetComponentsInChildren<Collider2D>().Where(Solid))
                    foreach (var trigger in triggers)
                    {
                        Bounds a = mine.bounds, b = trigger.bounds;
                        if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y) continue;
                        now.Add((mine, trigger));
                        if (inside.Contains((mine, trigger))) continue;
                        foreach (var c in body.GetComponentsInChildren<MonoBehaviour>()) if (c.isActiveAndEnabled) EngineLoop.Send(c, "OnTriggerEnter2D", trigger);
                        foreach (var c in trigger.GetComponents<MonoBehaviour>()) if (c.isActiveAndEnabled) EngineLoop.Send(c, "OnTriggerEnter2D", mine);
                    }
            inside = now;
        }

        static float Bounciness(Collider2D c) => (c.sharedMaterial ?? c.attachedRigidbody?.sharedMaterial)?.bounciness ?? 0f;

        static void Resolve(Rigidbody2D body, Collider2D mine, Collider2D other)
        {
            Bounds a = mine.bounds, b = other.bounds;
            float overlapX = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            float overlapY = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            if (overlapX <= 0 || overlapY <= 0) return;
            float bounce = Math.Max(Bounciness(mine), Bounciness(other));
            var v = body.velocity;
            if (overlapY <= overlapX)
            {
                float dir = a.center.y >= b.center.y ? 1 : -1;
                body.transform.position += new Vector3(0, dir * overlapY, 0);
                if (v.y * dir < 0) v.y = Math.Abs(v.y * bounce) < 50f ? 0 : -v.y * bounce;
            }
            else
            {
                float dir = a.center.x >= b.center.x ? 1 : -1;
                body.transform.position += new Vector3(dir * overlapX, 0, 0);
                if (v.x * dir < 0) v.x = -v.x * bounce;
            }
            body.velocity = v;
        }

        static void FindContacts(List<Collider2D> colliders)
        {
            foreach (var c in colliders) c.contacts.Clear();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var events = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D p = colliders[i], q = colliders[j];
                    var bp = p.attachedRigidbody; var bq = q.attachedRigidbody;
                    bool pDynamic = bp != null && bp.bodyType == RigidbodyType2D.Dynamic, qDynamic = bq != null && bq.bodyType == RigidbodyType2D.Dynamic;
                    if ((!pDynamic && !qDynamic) || (bp != null && bp == bq)) continue;
                    if (!Touch(p, q, out var points)) continue;
                    foreach (var pt in points)
                    {
                        // The normal of every contact stays zero here, unlike Unity, which gives
                        // each contact a unit normal.
                        p.contacts.Add(new ContactPoint2D { point = pt, collider = q, otherCollider = p });
                        q.contacts.Add(new ContactPoint2D { point = pt, collider = p, otherCollider = q });
                    }
                    now.Add((p, q));
                    // Only the first frame of touching raises an event: this stub sends no
                    // OnCollisionStay2D or OnCollisionExit2D (nor OnTriggerExit2D), unlike Unity,
                    // which sends all of them.
                    if (!touching.Contains((p, q))) events.Add((p, q));
                }
            touching = now;
            foreach (var (p, q) in events)
            {
                Collide(p, q);
                Collide(q, p);
            }
        }

        static void Collide(Collider2D self, Collider2D other)
        {
            if (!self) return;
            var collision = new Collision2D
            {
                collider = other, otherCollider = self,
                contacts = self.contacts.Where(c => c.collider == other).ToArray(),
                relativeVelocity = (other.attachedRigidbody?.velocity ?? Vector2.zero) - (self.attachedRigidbody?.velocity ?? Vector2.zero),
            };
            var target = self.attachedRigidbody != null ? self.attachedRigidbody.gameObject : self.gameObject;
            foreach (var c in target.GetComponents<MonoBehaviour>()) if (c.isActiveAndEnabled) EngineLoop.Send(c, "OnCollisionEnter2D", collision);
        }

        /// <summary>Boxes that touch (within one unit) give the ends of their shared edge as contact points.</summary>
        static bool Touch(Collider2D p, Collider2D q, out List<Vector2> points)
        {
            points = new List<Vector2>();
            Bounds a = p.bounds, b = q.bounds;
            // Boxes up to a full unit apart still count as touching here, unlike Unity, which
            // reports contacts only for shapes that touch or overlap.
            const float eps = 1f;
            float overlapX = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            float overlapY = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            if (overlapX < -eps || overlapY < -eps) return false;
            if (overlapY <= overlapX)
            {
                float y = a.center.y >= b.center.y ? a.min.y : a.max.y;
                float x0 = Math.Max(a.min.x, b.min.x), x1 = Math.Min(a.max.x, b.max.x);
                points.Add(new Vector2(x0, y));
                if (x1 - x0 > 1f) points.Add(new Vector2(x1, y));
            }
            else
            {
                float x = a.center.x >= b.center.x ? a.min.x : a.max.x;
                float y0 = Math.Max(a.min.y, b.min.y), y1 = Math.Min(a.max.y, b.max.y);
                points.Add(new Vector2(x, y0));
                if (y1 - y0 > 1f) points.Add(new Vector2(x, y1));
            }
            return true;
        }
    }
}
