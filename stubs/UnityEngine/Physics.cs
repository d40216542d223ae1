// A plain stand-in for the Unity engine, not Unity itself: box colliders, rigidbodies, triggers,
// raycasts, cameras and visibility, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual Vector3 Min => transform.position;
        internal virtual Vector3 Max => transform.position;

        internal static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        // How deep two boxes overlap on each axis; none is positive when they don't meet.
        internal float Overlap(Collider other, int i) =>
            Math.Min(Axis(Max, i) - Axis(other.Min, i), Axis(other.Max, i) - Axis(Min, i));

        internal bool Meets(Collider other) => Overlap(other, 0) > 0f && Overlap(other, 1) > 0f && Overlap(other, 2) > 0f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override Vector3 Min => transform.position + center - size / 2f;
        internal override Vector3 Max => transform.position + center + size / 2f;
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public bool useGravity = true;
        [NonSerialized] internal Vector3 force;

        // Added to the velocity at the next physics step, as a force over one fixed step.
        public void AddForce(Vector3 force) => this.force += force;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().ToList();

        // True when a box, triggers included, meets the ray within maxDistance; a box that holds
        // the ray's origin is left out.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            foreach (Collider c in Colliders())
            {
                float near = 0f, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = Collider.Axis(ray.origin, i), d = Collider.Axis(ray.direction, i);
                    float min = Collider.Axis(c.Min, i), max = Collider.Axis(c.Max, i);
                    inside &= o > min && o < max;
                    if (d == 0f)
                    {
                        far = o < min || o > max ? -1f : far;
                        continue;
                    }
                    float t1 = (min - o) / d, t2 = (max - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far)
                {
                    return true;
                }
            }
            return false;
        }

        // One step a frame: forces and gravity, moves, pushes out of solid boxes, then trigger
        // messages.
        internal static void Step()
        {
            List<Collider> colliders = Colliders();
            foreach (Rigidbody body in colliders.Select(c => c.GetComponent<Rigidbody>()).Where(b => b != null).Distinct())
            {
                body.velocity += body.force * Time.fixedDeltaTime / body.mass;
                body.force = new Vector3();
                if (body.useGravity)
                {
                    body.velocity.y -= 9.81f * Time.deltaTime;
                }
                body.transform.position += body.velocity * Time.deltaTime;
                foreach (Collider own in body.gameObject.components.OfType<Collider>().Where(c => !c.isTrigger))
                {
                    foreach (Collider solid in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject && own.Meets(c)))
                    {
                        PushOut(body, own, solid);
                    }
                }
            }

            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.Meets(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                Send(touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)))
            {
                Send("OnTriggerExit", a, b);
            }
            touching = now;
        }

        // Along the shortest way out, stopping the velocity that way.
        static void PushOut(Rigidbody body, Collider own, Collider solid)
        {
            if (!own.Meets(solid))
            {
                return;
            }
            int axis = Enumerable.Range(0, 3).OrderBy(i => own.Overlap(solid, i)).First();
            float depth = own.Overlap(solid, axis);
            float sign = Collider.Axis(own.Min + own.Max, axis) < Collider.Axis(solid.Min + solid.Max, axis) ? -1f : 1f;
            Vector3 push = new Vector3(axis == 0 ? depth * sign : 0f, axis == 1 ? depth * sign : 0f, axis == 2 ? depth * sign : 0f);
            body.transform.position += push;
            if (axis == 0 && body.velocity.x * sign < 0f)
            {
                body.velocity.x = 0f;
            }
            else if (axis == 1 && body.velocity.y * sign < 0f)
            {
                body.velocity.y = 0f;
            }
            else if (axis == 2 && body.velocity.z * sign < 0f)
            {
                body.velocity.z = 0f;
            }
        }

        // To the scripts on both objects, each given the other's collider; inactive or destroyed
        // objects take part in nothing.
        static void Send(string message, Collider a, Collider b)
        {
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                if (self && other && self.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
                {
                    foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        Host.Send(script, message, other);
                    }
                }
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class Renderer : Component
    {
        public Material material;

        // True while its object is active and lies in the view of an enabled camera on an active
        // object: size above and below, size x 16/9 to each side.
        public bool isVisible => gameObject.activeInHierarchy && Object.FindObjectsOfType<Camera>().Any(c => c.enabled
            && Math.Abs(transform.position.y - c.transform.position.y) <= c.orthographicSize
            && Math.Abs(transform.position.x - c.transform.position.x) <= c.orthographicSize * 16f / 9f);
    }

    public class Material : Object
    {
    }
}
