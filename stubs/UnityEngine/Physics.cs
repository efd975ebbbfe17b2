// Stand-in for Unity's physics (UnityEngine): plain gravity and velocity for bodies that are not
// kinematic, world axis-aligned bounds for box and sphere colliders, trigger and collision
// messages once per entry, and Raycast against those bounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public sealed class PhysicMaterial : Object
    {
        public float bounciness { get; set; }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>
        /// Spin is not simulated: the ball's bounds do not depend on it.
        /// </summary>
        public void AddTorque(Vector3 torque) { }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger { get; set; }
        public abstract Bounds bounds { get; }
        internal Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal bool live => !destroyed && gameObject.activeInHierarchy;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                // Rotation is ignored: the bounds sit on the object's position with its scaled
                // size, while Unity's bounds enclose the rotated box.
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public sealed class SphereCollider : Collider
    {
        /// <summary>
        /// Unity's default sphere: radius 0.5 around the object's position.
        /// </summary>
        const float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float d = 2 * radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.position, new Vector3(d, d, d));
            }
        }
    }

    public sealed class Collision
    {
        internal Collision() { }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        internal const float step = 0.02f;
        internal static readonly HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity { get; } = new Vector3(0, -9.81f, 0);

        static void Message(Collider c, string message, object argument)
        {
            foreach (MonoBehaviour mb in c.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabled && c.gameObject.activeInHierarchy) mb.Send(message, argument);
        }

        /// <summary>
        /// One step: bodies fall and move; one that reaches a solid collider while going down
        /// stops on it; then trigger entries and exits are sent.
        /// </summary>
        internal static void Simulate(List<GameObject> objects)
        {
            List<Collider> colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.live).ToList();
            foreach (Rigidbody body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                // The constraints value is never read, so a body with FreezeAll still falls and
                // moves, unlike in Unity.
                if (body.isKinematic) continue;
                body.velocity += gravity * step;
                body.position += body.velocity * step;
                // Only contacts made while the body moves down are resolved, so a rising body
                // passes through solids; Unity resolves collisions in every direction.
                if (body.velocity.y >= 0) continue;
                foreach (Collider own in colliders.Where(c => c.attachedRigidbody == body && !c.isTrigger))
                    foreach (Collider other in colliders.Where(c => !c.isTrigger && c.attachedRigidbody != body))
                    {
                        Bounds a = own.bounds, b = other.bounds;
                        if (!a.Intersects(b)) continue;
                        body.position += Vector3.up * (b.max.y - a.min.y);
                        // The body stops dead here, and no PhysicMaterial bounciness plays any
                        // part, whereas Unity can bounce it off according to its material.
                        body.velocity = Vector3.zero;
                        if (contacts.Add((own, other)))
                        {
                            Message(own, "OnCollisionEnter", new Collision());
                            Message(other, "OnCollisionEnter", new Collision());
                        }
                    }
            }
            contacts.RemoveWhere(p => !p.Item1.live || !p.Item2.live || !p.Item1.bounds.Intersects(p.Item2.bounds));

            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (a.attachedRigidbody != null || b.attachedRigidbody != null)
                        && a.attachedRigidbody != b.attachedRigidbody && a.bounds.Intersects(b.bounds))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach ((Collider a, Collider b) in now.Where(p => !triggers.Contains(p)).ToList())
            {
                Message(a, "OnTriggerEnter", b);
                Message(b, "OnTriggerEnter", a);
            }
            foreach ((Collider a, Collider b) in triggers.Where(p => !now.Contains(p)).ToList())
                if (a.live && b.live)
                {
                    Message(a, "OnTriggerExit", b);
                    Message(b, "OnTriggerExit", a);
                }
            triggers.Clear();
            triggers.UnionWith(now);
        }

        /// <summary>
        /// The nearest collider on the mask that the ray enters within maxDistance; colliders
        /// that the ray starts inside are not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider c in Driver.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.live).ToList())
            {
                Bounds b = c.bounds;
                if (b.Contains(origin) || !b.IntersectRay(origin, direction.normalized, out float distance)) continue;
                if (distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = c;
                    hitInfo.point = origin + direction.normalized * distance;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
