// Stand-in for UnityEngine's Collider, BoxCollider, Camera and Physics: orthographic, no rotation (engine stand-in, not Unity's code).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        internal override bool isEnabled => enabled;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        // Orthographic: world = camera position + (screen point - screen centre) * world units per pixel.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = 2f * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * k, c.y + (p.y - pixelHeight / 2f) * k, c.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
    }

    public static class Physics
    {
        // Hits the enabled BoxCollider, on an active object, whose world box holds the ray's x,y; the smallest world z wins.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            BoxCollider best = null;
            float bestZ = float.MaxValue;
            foreach (GameObject go in Engine.live)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is BoxCollider box) || !box.enabled || box.destroyed) continue;
                    Vector3 scale = go.transform.lossyScale;
                    Vector3 mid = go.transform.position + Vector3.Mul(scale, box.center);
                    Vector3 size = Vector3.Mul(scale, box.size);
                    float hx = System.Math.Abs(size.x) / 2f, hy = System.Math.Abs(size.y) / 2f;
                    bool inside = ray.origin.x >= mid.x - hx && ray.origin.x <= mid.x + hx
                               && ray.origin.y >= mid.y - hy && ray.origin.y <= mid.y + hy;
                    if (inside && mid.z < bestZ) { best = box; bestZ = mid.z; }
                }
            }
            if (best == null) return false;
            hit.collider = best;
            return true;
        }
    }
}
