// Stand-in for the Unity engine (not Unity's code): box colliders, rays, spheres and rigid bodies; no real physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    // A box at its object's world position, its localScale as size.
    public class Collider : Component
    {
        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        // How far along the ray the box, grown by margin on each side, is entered within maxDistance; null if not.
        internal float? Entry(Vector3 origin, Vector3 direction, float maxDistance, Vector3 margin)
        {
            float near = 0, far = maxDistance;
            // Axis-aligned: rotation is ignored, while Unity's box collider turns with its
            // transform.
            Vector3 half = transform.localScale * 0.5f + margin;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Axis(origin - transform.position, axis), d = Axis(direction, axis), h = Axis(half, axis);
                if (d == 0)
                {
                    if (Math.Abs(o) >= h) return null;
                    continue;
                }
                float t1 = (-h - o) / d, t2 = (h - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near < far ? near : null;
        }

        internal float Distance(Vector3 point)
        {
            Vector3 offset = point - transform.position, half = transform.localScale * 0.5f;
            Vector3 outside = new Vector3(Math.Max(Math.Abs(offset.x) - half.x, 0), Math.Max(Math.Abs(offset.y) - half.y, 0), Math.Max(Math.Abs(offset.z) - half.z, 0));
            return outside.magnitude;
        }
    }

    public enum RigidbodyConstraints { None, FreezeRotation }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Passes through colliders here; Unity's CharacterController stops and slides along them.
        /// </summary>
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }

    public class FixedJoint : Component { }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders(int layerMask) =>
            PlayerLoop.scene.OfType<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);

        // The nearest collider on a layer of the mask within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            // A ray starting inside a box hits it at distance 0 here; Unity's Raycast skips such
            // colliders.
            foreach (Collider collider in Colliders(layerMask))
                if (collider.Entry(origin, direction, maxDistance, Vector3.zero) is float distance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Colliders(layerMask).Any(c => c.Distance(position) <= radius);

        // Each rigid body moves by velocity × step and stops, its velocity zero, where it would enter another collider.
        internal static void Step()
        {
            foreach (Rigidbody body in PlayerLoop.scene.OfType<Rigidbody>())
            {
                Vector3 move = body.velocity * Time.deltaTime;
                float length = move.magnitude;
                if (length == 0) continue;
                Transform t = body.transform;
                Vector3 direction = move * (1 / length);
                float? stop = Colliders(~0).Where(c => c.gameObject != body.gameObject)
                    .Min(c => c.Entry(t.position, direction, length, t.localScale * 0.5f));
                if (stop != null) body.velocity = Vector3.zero;
                t.position = t.position + move * ((stop ?? length) / length);
            }
        }
    }
}
