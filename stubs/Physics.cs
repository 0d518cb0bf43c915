// A stand-in for the Unity engine: 2D colliders, bodies and queries, and the 3D body the wheel spins.
// The physics step itself lives in Engine.cs.
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            // The velocity changes at once, with Force scaled by Time.deltaTime; Unity instead
            // applies the force at the next physics step.
            velocity = velocity + force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
        }
    }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;

        /// <summary>
        /// The mode is ignored, so every mode acts as Acceleration; Unity divides Force and Impulse
        /// by the inertia and does not scale Impulse or VelocityChange by time.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // Acceleration: the torque in local axes is a change of angular velocity per second.
            Vector3 spin = angularVelocity + transform.rotation * torque * Time.deltaTime;
            float speed = spin.magnitude;
            angularVelocity = speed > maxAngularVelocity ? spin * (maxAngularVelocity / speed) : spin;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// Colliders here have no offset and ignore the transform's scale and rotation, unlike
        /// Unity's.
        /// </summary>
        internal Vector2 center => transform.position;

        // The point of this collider nearest to p, and whether p lies inside it.
        internal abstract Vector2 Nearest(Vector2 p, out bool inside);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Nearest(Vector2 p, out bool inside)
        {
            Vector2 gap = p - center;
            inside = gap.magnitude <= radius;
            return inside ? p : center + gap / gap.magnitude * radius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Nearest(Vector2 p, out bool inside)
        {
            Vector2 c = center;
            float hx = size.x / 2, hy = size.y / 2;
            Vector2 q = new Vector2(Mathf.Clamp(p.x, c.x - hx, c.x + hx), Mathf.Clamp(p.y, c.y - hy, c.y + hy));
            inside = q.x == p.x && q.y == p.y;
            return q;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Engine.Colliders(layerMask))
            {
                if (Vector2.Distance(c.Nearest(point, out _), point) <= radius) return c;
            }
            return null;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            // Walks the segment in small steps and returns the first collider it enters.
            float length = Vector2.Distance(start, end);
            int steps = Math.Max(1, (int)(length / 0.01f));
            for (int i = 0; i <= steps; i++)
            {
                Vector2 p = start + (end - start) * ((float)i / steps);
                foreach (Collider2D c in Engine.Colliders(layerMask))
                {
                    c.Nearest(p, out bool inside);
                    if (inside) return new RaycastHit2D { collider = c };
                }
            }
            return default;
        }
    }
}
