// Stand-in for the Unity engine (UnityEngine): Physics ray casts against collider boxes/meshes, and the Collider types.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);   // all but "Ignore Raycast"

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (RaycastHit h in Hits(ray, maxDistance, layerMask))
                if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
            return found;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        /// Every hit, in no particular order (as Unity).
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => new List<RaycastHit>(Hits(ray, maxDistance, layerMask)).ToArray();

        static IEnumerable<RaycastHit> Hits(Ray ray, float maxDistance, int layerMask)
        {
            if (ray.direction.sqrMagnitude < 1e-12f) yield break;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || c.gameObject == null || !c.gameObject.activeInHierarchy) continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Intersect(ray, out RaycastHit h) && h.distance <= maxDistance) yield return h;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// World-space axis-aligned box around the collider.
        public Bounds bounds
        {
            get
            {
                Vector3 c = LocalCenter, e = LocalSize * 0.5f;
                Bounds b = new Bounds(Point(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(Point(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
                return b;
            }
        }
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.zero;

        // local (unscaled collider space) <-> world, from the transform's position, rotation and lossy scale
        internal Vector3 Point(Vector3 local) { Transform t = transform; return t.position + t.rotation * Vector3.Scale(t.lossyScale, local); }
        internal Vector3 ToLocal(Vector3 world, bool direction)
        {
            Transform t = transform; Vector3 s = t.lossyScale;
            Vector3 v = Quaternion.Inverse(t.rotation) * (direction ? world : world - t.position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        static float Div(float a, float b) => Math.Abs(b) < 1e-12f ? a * 1e12f : a / b;

        /// <summary>
        /// Any collider type that does not override this is never hit by rays in this stub, and
        /// with a zero LocalSize its bounds shrink to a point at its transform.
        /// </summary>
        internal virtual bool Intersect(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
        /// Hit of the ray with the collider's local box (LocalCenter/LocalSize).
        internal bool IntersectBox(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Ray local = new Ray(ToLocal(ray.origin, false), ToLocal(ray.direction, true));
            if (!new Bounds(LocalCenter, LocalSize).IntersectRay(local, out float d)) return false;
            Vector3 lp = local.GetPoint(d), wp = Point(lp);
            if (float.IsNaN(lp.x + lp.y + lp.z)) return false;   // an object whose transform went NaN is hit by nothing
            Vector3 n = (lp - LocalCenter);
            Vector3 e = LocalSize * 0.5f; // face normal: axis where the point is nearest a face
            float nx = Math.Abs(Math.Abs(n.x) - e.x), ny = Math.Abs(Math.Abs(n.y) - e.y), nz = Math.Abs(Math.Abs(n.z) - e.z);
            Vector3 ln = nx <= ny && nx <= nz ? new Vector3(Math.Sign(n.x), 0, 0) : ny <= nz ? new Vector3(0, Math.Sign(n.y), 0) : new Vector3(0, 0, Math.Sign(n.z));
            hit = new RaycastHit { collider = this, point = wp, normal = (transform.rotation * ln).normalized, distance = (wp - ray.origin).magnitude, triangleIndex = -1 };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
        internal override bool Intersect(Ray ray, out RaycastHit hit) => IntersectBox(ray, out hit);
    }

    /// Hit test against the triangles of sharedMesh (vertices/triangles), giving RaycastHit.triangleIndex.
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        internal override Vector3 LocalCenter => MeshBounds().center;
        internal override Vector3 LocalSize => MeshBounds().size;
        Bounds MeshBounds()
        {
            Vector3[] v = sharedMesh != null ? sharedMesh.vertices : null;
            if (v == null || v.Length == 0) return new Bounds();
            Bounds b = new Bounds(v[0], Vector3.zero);
            foreach (Vector3 p in v) b.Encapsulate(p);
            return b;
        }
        internal override bool Intersect(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            if (sharedMesh == null) return false;
            Vector3[] v = sharedMesh.vertices; int[] tri = sharedMesh.triangles;
            if (v == null || tri == null) return false;
            Vector3 o = ToLocal(ray.origin, false), dir = ToLocal(ray.direction, true);   // test in mesh space
            float best = float.PositiveInfinity; int bestTri = -1; Vector3 bestN = Vector3.zero;
            for (int i = 0; i + 2 < tri.Length; i += 3)
            {
                Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a, p = Vector3.Cross(dir, e2);
                float det = Vector3.Dot(e1, p);
                // Only nearly flat triangles are skipped, so a triangle is hit from either side;
                // Unity by default does not hit the back faces of mesh colliders, because
                // Physics.queriesHitBackfaces starts out false.
                if (Math.Abs(det) < 1e-12f) continue;
                Vector3 s = o - a; float u = Vector3.Dot(s, p) / det;
                if (u < 0f || u > 1f) continue;
                Vector3 q = Vector3.Cross(s, e1); float w = Vector3.Dot(dir, q) / det;
                if (w < 0f || u + w > 1f) continue;
                float t = Vector3.Dot(e2, q) / det;
                if (t >= 0f && t < best) { best = t; bestTri = i / 3; bestN = Vector3.Cross(e1, e2); }
            }
            if (bestTri < 0) return false;
            Vector3 wp = Point(o + dir * best);
            hit = new RaycastHit { collider = this, point = wp, normal = (transform.rotation * bestN).normalized, distance = (wp - ray.origin).magnitude, triangleIndex = bestTri };
            return true;
        }
    }
}
