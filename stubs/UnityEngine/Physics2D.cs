// Stand-in for Unity's 2D physics (Unity is not available here): bodies move by velocity and
// gravity each fixed step; a body's colliders are tested against colliders without a body; the
// first overlap sends OnTriggerEnter2D or OnCollisionEnter2D to both sides, and a collision, on its
// first step and while the two still overlap, pushes the body out and reflects its velocity
// (bounciness 1, no friction).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        internal Vector2 Center
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                // Rotation is ignored. The offset is only scaled, and box extents stay aligned to
                // the axes, unlike Unity, which rotates both.
                return (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;
        public ContactPoint2D[] contacts;

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static Physics2D()
        {
            StandIn.Engine.Resetting += () => touching.Clear();
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (Object o in World.Find(typeof(Collider2D)))
            {
                Collider2D c = (Collider2D)o;
                if (c.enabled && Overlap(c, point, 0f, out _, out _))
                {
                    return c;
                }
            }
            return null;
        }

        internal static void Simulate(float dt)
        {
            // One scan of the live objects for colliders and bodies.
            List<Collider2D> bodyColliders = new List<Collider2D>(), staticColliders = new List<Collider2D>();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject go in World.objects)
            {
                foreach (Component o in go.components)
                {
                    if (!(o is Collider2D || o is Rigidbody2D) || go.destroyed || go.isTemplate || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    if (o is Collider2D c)
                    {
                        if (c.enabled)
                        {
                            (c.attachedRigidbody != null ? bodyColliders : staticColliders).Add(c);
                        }
                    }
                    else
                    {
                        bodies.Add((Rigidbody2D)o);
                    }
                }
            }
            foreach (Rigidbody2D body in bodies)
            {
                RigidbodyConstraints2D frozen = body.constraints;
                Vector2 v = body.velocity + gravity * body.gravityScale * dt;
                v = new Vector2((frozen & RigidbodyConstraints2D.FreezePositionX) != 0 ? 0f : v.x, (frozen & RigidbodyConstraints2D.FreezePositionY) != 0 ? 0f : v.y);
                body.velocity = v;
                if (v != Vector2.zero)
                {
                    body.transform.position += (Vector3)(v * dt);
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            // Only pairs of a body's collider and a collider without a body are tested, so two
            // colliders that both have a body never touch here, unlike Unity, where dynamic bodies
            // collide with each other.
            foreach (Collider2D a in bodyColliders)
            {
                foreach (Collider2D b in staticColliders)
                {
                    if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (!Overlap(a, b))
                    {
                        continue;
                    }
                    Overlap(b, a.Center, Radius(a), out Vector2 normal, out Vector2 contact);
                    now.Add((a, b));
                    Rigidbody2D body = a.attachedRigidbody;
                    bool solid = !a.isTrigger && !b.isTrigger;
                    if (touching.Contains((a, b)))
                    {
                        // Still inside a solid: keep pushing it out, with no second enter message.
                        if (solid)
                        {
                            PushOut(a, b, body, normal);
                        }
                        continue;
                    }
                    if (!solid)
                    {
                        SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        SendAll(b.gameObject, "OnTriggerEnter2D", a);
                        continue;
                    }
                    PushOut(a, b, body, normal);
                    ContactPoint2D[] contacts = { new ContactPoint2D { point = contact, normal = normal } };
                    SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b, contacts = contacts });
                    SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a, rigidbody = body, contacts = contacts });
                }
            }
            // No exit or stay messages are sent when a pair leaves or stays in this set, unlike
            // Unity, which sends OnTriggerExit2D, OnTriggerStay2D, OnCollisionExit2D and
            // OnCollisionStay2D.
            touching.Clear();
            touching.UnionWith(now);
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                // Disabled scripts get no message here, unlike Unity, which sends collision and
                // trigger messages to disabled MonoBehaviours too.
                if (mb.enabled && mb.awoken && !mb.destroyed)
                {
                    World.Send(mb, message, arg);
                }
            }
        }

        // Moves the body out along the normal and reflects its velocity if it moves inward.
        static void PushOut(Collider2D a, Collider2D b, Rigidbody2D body, Vector2 normal)
        {
            for (int i = 0; i < 64 && Overlap(a, b); i++)
            {
                body.transform.position += (Vector3)(normal * 0.01f);
            }
            float along = Vector2.Dot(body.velocity, normal);
            if (along < 0f)
            {
                // Full reflection keeps all the speed along the normal, unlike Unity's default
                // material, whose bounciness of 0 stops it.
                body.velocity -= 2f * along * normal;
            }
        }

        static float Radius(Collider2D c)
        {
            if (c is CircleCollider2D circle)
            {
                Vector3 s = c.transform.lossyScale;
                return circle.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
            Vector2 half = HalfSize(c);
            return Mathf.Min(half.x, half.y);
        }

        static Vector2 HalfSize(Collider2D c)
        {
            Vector3 s = c.transform.lossyScale;
            Vector2 size = c is BoxCollider2D box ? box.size : Vector2.one * ((CircleCollider2D)c).radius * 2f;
            return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) * 0.5f;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D)
            {
                return Overlap(b, a.Center, Radius(a), out _, out _);
            }
            if (b is CircleCollider2D)
            {
                return Overlap(a, b.Center, Radius(b), out _, out _);
            }
            Vector2 d = b.Center - a.Center, ha = HalfSize(a), hb = HalfSize(b);
            return Mathf.Abs(d.x) < ha.x + hb.x && Mathf.Abs(d.y) < ha.y + hb.y;
        }

        // Whether a circle (a point when radius is 0) overlaps the collider, with the outward
        // normal and the nearest point on the collider's surface.
        internal static bool Overlap(Collider2D c, Vector2 point, float radius, out Vector2 normal, out Vector2 contact)
        {
            Vector2 center = c.Center;
            if (c is CircleCollider2D)
            {
                Vector2 d = point - center;
                float r = Radius(c);
                normal = d.sqrMagnitude > 0f ? d.normalized : Vector2.up;
                contact = center + normal * r;
                return d.magnitude <= r + radius;
            }
            Vector2 half = HalfSize(c);
            Vector2 local = point - center;
            Vector2 closest = new Vector2(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y));
            if (closest == local)
            {
                // The centre is inside: leave by the nearest side.
                float dx = half.x - Mathf.Abs(local.x), dy = half.y - Mathf.Abs(local.y);
                normal = dx < dy ? new Vector2(Mathf.Sign(local.x), 0f) : new Vector2(0f, Mathf.Sign(local.y));
                contact = center + (dx < dy ? new Vector2(normal.x * half.x, local.y) : new Vector2(local.x, normal.y * half.y));
                return true;
            }
            Vector2 away = local - closest;
            normal = away.normalized;
            contact = center + closest;
            return away.magnitude <= radius;
        }
    }
}
