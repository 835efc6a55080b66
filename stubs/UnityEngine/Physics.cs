// A plain stand-in for the Unity engine's vectors, rotations and physics, written for the scripts
// in src/: bodies fall and land on the tops of boxes, with no sideways collision; boxes that
// overlap a trigger send OnTriggerEnter and OnTriggerExit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>A rotation as a unit quaternion; Euler angles in degrees, applied Z, then X, then Y.</summary>
    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Euler(float x, float y, float z) => About(0, 1, 0, y) * About(1, 0, 0, x) * About(0, 0, 1, z);

        static Quaternion About(float ax, float ay, float az, float degrees)
        {
            float half = degrees * MathF.PI / 360f, s = MathF.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
        }

        public Vector3 eulerAngles
        {
            get
            {
                static float Degrees(float radians) => (radians * 180f / MathF.PI % 360f + 360f) % 360f;
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f))),
                    Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                    Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            }
            set => this = Euler(value.x, value.y, value.z);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public enum ForceMode { Acceleration, Impulse }
    public enum RigidbodyConstraints { None, FreezeRotationX, FreezeRotation }

    /// <summary>Mass 1; falls with gravity, slowed by drag. Rotation is never simulated.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;
        internal Vector3 acceleration;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!gameObject.activeInHierarchy) return;
            if (mode == ForceMode.Impulse) velocity += force;
            else acceleration += force;
        }
    }

    /// <summary>A box aligned with the axes, its center offset from its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        /// <summary>
        /// The box ignores the object's rotation, unlike Unity's BoxCollider, which turns with its
        /// transform.
        /// </summary>
        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;
    }

    /// <summary>
    /// This class is empty, so adding one joins no bodies, unlike Unity's FixedJoint, which holds
    /// its body to a connected one.
    /// </summary>
    public class FixedJoint : Component { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Hits a solid box along the ray, but not one that holds the ray's origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            var d = direction.normalized;
            // Trigger boxes are skipped here, unlike Unity, whose raycasts hit triggers by
            // default.
            return Object.FindObjectsOfType<Collider>().Where(c => !c.isTrigger).Any(c =>
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
                float[] lo = { c.min.x, c.min.y, c.min.z }, hi = { c.max.x, c.max.y, c.max.z };
                for (int i = 0; i < 3; i++)
                {
                    if (dir[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                    float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                return near >= 0 && near <= far && near <= maxDistance;
            });
        }

        static bool Overlap(Collider a, Collider b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        internal static void Step(float dt)
        {
            var colliders = Object.FindObjectsOfType<Collider>().ToList();
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>())
            {
                rb.velocity = (rb.velocity + (gravity + rb.acceleration) * dt) * Math.Max(0, 1 - rb.drag * dt);
                rb.acceleration = default;
                var box = rb.gameObject.components.OfType<Collider>().FirstOrDefault(c => !c.isTrigger);
                float bottom = box is null ? 0 : box.min.y;
                rb.transform.position += rb.velocity * dt;
                if (box is null || rb.velocity.y > 0) continue;
                foreach (var c in colliders)
                {
                    float top = c.max.y;
                    if (c.isTrigger || c.gameObject == rb.gameObject || bottom < top || box.min.y >= top) continue;
                    if (box.min.x < c.max.x && c.min.x < box.max.x && box.min.z < c.max.z && c.min.z < box.max.z)
                    {
                        var p = rb.transform.position;
                        rb.transform.position = new Vector3(p.x, top - box.center.y + box.size.y * 0.5f, p.z);
                        rb.velocity.y = 0;
                    }
                }
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Overlap(a, b)
                        && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null))
                        now.Add((a, b));
                }
            // A pair whose object was deactivated or destroyed is dropped with no exit.
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
                Send(a, b, "OnTriggerExit");
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)))
                Send(a, b, "OnTriggerEnter");
            touching = now;
        }

        static void Send(Collider a, Collider b, string message)
        {
            foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(m, message, b);
            foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(m, message, a);
        }
    }
}
