// Stand-in for Unity: colliders as upright capsules, raycasts, sphere overlaps and layer masks. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        internal virtual float Radius => 0;

        internal virtual Vector3 Bottom => transform.position;

        internal virtual Vector3 Top => transform.position;

        // Distance from a point to the shape's axis.
        internal float AxisDistance(Vector3 point)
        {
            Vector3 bottom = Bottom;
            Vector3 axis = new Vector3(bottom.x, Math.Clamp(point.y, bottom.y, Top.y), bottom.z);
            return (point - axis).magnitude;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 flat = Bottom - other.Bottom;
            float gap = Math.Max(0, Math.Max(Bottom.y - other.Top.y, other.Bottom.y - Top.y));
            return flat.x * flat.x + flat.z * flat.z + gap * gap < (Radius + other.Radius) * (Radius + other.Radius);
        }

        // Where a ray from outside enters the shape: the nearest entry into its side or its end spheres.
        internal float Enter(Ray ray)
        {
            Vector3 o = ray.origin - Bottom, d = ray.direction;
            float nearest = float.PositiveInfinity;
            float side = FirstRoot(d.x * d.x + d.z * d.z, 2 * (o.x * d.x + o.z * d.z), o.x * o.x + o.z * o.z - Radius * Radius);
            if (ray.origin.y + side * d.y >= Bottom.y && ray.origin.y + side * d.y <= Top.y)
                nearest = side;
            foreach (Vector3 end in new[] { Bottom, Top })
            {
                Vector3 e = ray.origin - end;
                nearest = Math.Min(nearest, FirstRoot(d.sqrMagnitude, 2 * (e.x * d.x + e.y * d.y + e.z * d.z), e.sqrMagnitude - Radius * Radius));
            }
            return nearest;
        }

        static float FirstRoot(float a, float b, float c)
        {
            float discriminant = b * b - 4 * a * c;
            if (a <= 0 || discriminant < 0)
                return float.PositiveInfinity;
            float t = (-b - (float)Math.Sqrt(discriminant)) / (2 * a);
            return t >= 0 ? t : float.PositiveInfinity;
        }
    }

    // An upright capsule round its object.
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override float Radius => radius;

        /// <summary>
        /// The capsule always stands along world Y and ignores the transform's rotation and scale,
        /// while Unity's capsule has a direction setting and follows both.
        /// </summary>
        internal override Vector3 Bottom => transform.position + center - Vector3.up * Math.Max(0, height / 2 - radius);

        internal override Vector3 Top => transform.position + center + Vector3.up * Math.Max(0, height / 2 - radius);
    }

    public static class Physics
    {
        static IEnumerable<Collider> InMask(int layerMask) =>
            Host.objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        // The nearest collider the ray enters; one that the ray starts inside is skipped.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider collider in InMask(layerMask).Where(c => c.AxisDistance(ray.origin) > c.Radius))
            {
                float distance = collider.Enter(ray);
                if (distance <= maxDistance && distance < hitInfo.distance)
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = collider };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            InMask(layerMask).Where(c => c.AxisDistance(position) <= radius + c.Radius).ToArray();
    }

    public static class LayerMask
    {
        // Unity's built-in layers and the project's user layer Entity (8).
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Entity" };

        /// <summary>
        /// Only the names in this table give bits; Unity reads layer names from the project's
        /// settings.
        /// </summary>
        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(n => Array.IndexOf(layers, n)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | 1 << i);
    }
}
