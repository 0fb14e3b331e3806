// Stand-in for Unity's physics module: colliders and Rigidbody hold their settings, no simulation runs; a ray meets the
// boxes and capsules of the active colliders; LayerMask maps the game's layer names.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // Where the local ray o + t d (t: the world distance) enters the shape, or -1: a ray that starts inside misses.
        internal virtual float Enter(Vector3 o, Vector3 d) => -1f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override float Enter(Vector3 o, Vector3 d)
        {
            o -= center;
            float[] from = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
            float near = 0f, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (dir[i] == 0f) { if (Mathf.Abs(from[i]) > half[i]) return -1f; continue; }
                float t1 = (-half[i] - from[i]) / dir[i], t2 = (half[i] - from[i]) / dir[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near > 0f && near <= far ? near : -1f;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        // The capsule: a segment along its axis, its ends a radius in from the caps, and everything within a radius of it.
        internal override float Enter(Vector3 o, Vector3 d)
        {
            Vector3 axis = direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
            float length = Mathf.Max(0f, height - 2 * radius);
            Vector3 start = center - axis * (length / 2), m = o - start;
            float along = Mathf.Clamp(Vector3.Dot(m, axis), 0f, length);
            if ((m - axis * along).sqrMagnitude <= radius * radius) return -1f;
            float best = Mathf.Min(Sphere(m, d), Sphere(m - axis * length, d));
            // The side: the ray and the start in the plane across the axis.
            Vector3 dp = d - axis * Vector3.Dot(d, axis), mp = m - axis * Vector3.Dot(m, axis);
            float a = dp.sqrMagnitude, b = Vector3.Dot(mp, dp), disc = b * b - a * (mp.sqrMagnitude - radius * radius);
            if (a > 0f && disc >= 0f)
            {
                float t = (-b - Mathf.Sqrt(disc)) / a, s = Vector3.Dot(m + d * t, axis);
                if (t > 0f && s >= 0f && s <= length) best = Mathf.Min(best, t);
            }
            return best < float.PositiveInfinity ? best : -1f;
        }

        // Where the ray from m (relative to the sphere's centre) enters the sphere of the capsule's radius.
        float Sphere(Vector3 m, Vector3 d)
        {
            float a = d.sqrMagnitude, b = Vector3.Dot(m, d), disc = b * b - a * (m.sqrMagnitude - radius * radius);
            if (a == 0f || disc < 0f) return float.PositiveInfinity;
            float t = (-b - Mathf.Sqrt(disc)) / a;
            return t > 0f ? t : float.PositiveInfinity;
        }
    }

    public class Collision
    {
        internal Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    // No simulation runs; forces only change the stored velocity (mass 1).
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime;
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = transform.position - explosionPosition;
            float k = explosionRadius > 0f ? Mathf.Max(0f, 1f - d.magnitude / explosionRadius) : 1f;
            AddForce(d.normalized * explosionForce * k, mode);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        // The nearest active, enabled collider on the mask's layers that the ray enters within maxDistance (triggers too).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                Vector3 o = c.transform.InverseTransformPoint(ray.origin);
                float d = c.Enter(o, c.transform.InverseTransformPoint(ray.origin + ray.direction) - o);
                if (d > 0f && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) => new Collider[0];
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5,
            ["Player"] = 8, ["Enemy"] = 9, ["Scene"] = 10, ["Cut"] = 11,
        };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };

        public static int NameToLayer(string layerName) => layerName != null && layers.TryGetValue(layerName, out int l) ? l : -1;
    }
}
