// A stand-in for the Unity engine, not the engine: box colliders, ray casts and the orthographic
// camera that turns a screen point into a ray.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component {}

    /// <summary>
    /// A box of the given size around center, placed by its transform's position, rotation and scale.
    /// </summary>
    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct LayerMask
    {
        public int value;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // Every layer but the engine's "Ignore Raycast" (2).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) =>
            Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, ~(1 << 2));

        /// <summary>
        /// The nearest box of an active object on a layer in the mask; a box that the ray starts
        /// inside is left out.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var found = false;
            direction = direction.normalized;
            foreach (var box in PlayerLoop.parts.OfType<BoxCollider>())
            {
                var t = box.transform;
                if (box.dying || !box.gameObject.activeInHierarchy || (layerMask & 1 << box.gameObject.layer) == 0) continue;
                // In the box's own space the box is axis-aligned: clip the ray against each pair of faces.
                var inverse = Quaternion.Inverse(t.rotation);
                var o = Vector3.Divide(inverse * (origin - t.position), t.lossyScale) - box.center;
                var d = Vector3.Divide(inverse * direction, t.lossyScale);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                var normal = Vector3.zero;
                for (var i = 0; i < 3; i++)
                {
                    var half = box.size[i] / 2;
                    if (d[i] == 0)
                    {
                        if (Math.Abs(o[i]) > half) far = float.NegativeInfinity;
                        continue;
                    }
                    float a = (-half - o[i]) / d[i], b = (half - o[i]) / d[i];
                    if (Math.Min(a, b) > near)
                    {
                        near = Math.Min(a, b);
                        normal = Vector3.zero;
                        normal[i] = -Math.Sign(d[i]);
                    }
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near < 0 || near > far || near > maxDistance || found && near >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { point = origin + direction * near, normal = t.rotation * normal, distance = near, collider = box };
                found = true;
            }
            return found;
        }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// The enabled camera tagged "MainCamera".
        /// </summary>
        public static Camera main => PlayerLoop.parts.OfType<Camera>().FirstOrDefault(c => c.live && !c.dying && c.CompareTag("MainCamera"));

        /// <summary>
        /// Orthographic only: screen point (X, Y) is the world point camera position + (X, Y, 0),
        /// looking along the camera's forward.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position + new Vector3(position.x, position.y, 0), transform.forward);
    }
}
