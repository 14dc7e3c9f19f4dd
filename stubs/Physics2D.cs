// Stand-in for the Unity engine's 2D physics (Rigidbody2D, Collider2D, Physics2D): bodies move in
// fixed steps by gravity, force and velocity; axis-aligned boxes report when they start to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force
    }

    /// <summary>
    /// A body of mass 1 and gravity scale 1.
    /// </summary>
    public class Rigidbody2D : Component
    {
        Vector2 force;

        public bool isKinematic { get; set; }
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool freezeRotation { get; set; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => this.force += force;

        internal void Move(float step)
        {
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity + force) * step;
                transform.position += (Vector3)(velocity * step);
                if (!freezeRotation)
                {
                    angularVelocity /= 1 + step * angularDrag;
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, transform.rotation.zAngle + angularVelocity * step));
                }
            }
            force = Vector2.zero;
        }
    }

    /// <summary>
    /// A box of the given size about the object's position.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public bool isTrigger { get; set; }

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }

        /// <summary>
        /// How far along the ray it enters the box, or -1 when it misses. A zero direction hits the
        /// box under the origin, at 0.
        /// </summary>
        internal float Enter(Vector2 origin, Vector2 direction, float distance)
        {
            Vector3 center = transform.position;
            float[] from = { origin.x, origin.y }, along = { direction.x, direction.y };
            float[] low = { center.x - size.x / 2, center.y - size.y / 2 }, high = { center.x + size.x / 2, center.y + size.y / 2 };
            float enter = 0, exit = distance;
            for (int axis = 0; axis < 2; axis++)
            {
                if (along[axis] == 0)
                {
                    if (from[axis] < low[axis] || from[axis] > high[axis])
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (low[axis] - from[axis]) / along[axis], t2 = (high[axis] - from[axis]) / along[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : -1;
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject gameObject) => this.gameObject = gameObject;

        public GameObject gameObject { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit
    {
    }

    public static class Physics2D
    {
        internal static readonly Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The first box along the ray; of boxes hit at the same distance, the one nearest the
        /// camera (lowest z).
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>().OrderBy(c => c.transform.position.z))
            {
                float enter = collider.Enter(origin, direction, distance);
                if (enter >= 0 && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        /// <summary>
        /// Moves the bodies, then sends OnTriggerEnter2D (when either box is a trigger) or
        /// OnCollisionEnter2D to both objects of each body's box that starts to overlap another.
        /// </summary>
        internal static void Step(float step)
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Move(step);
                foreach (Collider2D own in colliders.Where(c => c.gameObject == body.gameObject))
                {
                    foreach (Collider2D other in colliders.Where(c => c.gameObject != body.gameObject && own.Overlaps(c)))
                    {
                        touching.Add((own, other));
                        if (!contacts.Contains((own, other)))
                        {
                            Touch(own, other);
                        }
                    }
                }
            }
            contacts.Clear();
            contacts.UnionWith(touching);
        }

        static void Touch(Collider2D a, Collider2D b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendToAll(a.gameObject, "OnTriggerEnter2D", b);
                Engine.SendToAll(b.gameObject, "OnTriggerEnter2D", a);
            }
            else
            {
                Engine.SendToAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                Engine.SendToAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
            }
        }
    }
}
