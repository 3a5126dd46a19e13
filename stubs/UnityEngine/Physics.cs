// Stand-in for the Unity engine, written for the scripts in src/: meshes, the camera and the
// raycast that finds the cell under a click. Nothing is drawn.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            colors = new Color[0];
            triangles = new int[0];
        }

        /// <summary>
        /// Nothing is lit here, so there are no normals to compute.
        /// </summary>
        public void RecalculateNormals()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
    }

    public class MeshCollider : Component
    {
        public Mesh sharedMesh;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// Tests the ray against every triangle of every active MeshCollider in the loaded scene
        /// and gives the nearest hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (GameObject obj in Engine.objects)
            {
                MeshCollider collider = obj.GetComponent<MeshCollider>();
                if (collider == null || collider.sharedMesh == null || !obj.activeInHierarchy)
                {
                    continue;
                }
                Vector3[] vertices = collider.sharedMesh.vertices;
                int[] triangles = collider.sharedMesh.triangles;
                Vector3 at = obj.transform.position;
                for (int i = 0; i + 2 < triangles.Length; i += 3)
                {
                    float distance = Intersect(ray, at + vertices[triangles[i]], at + vertices[triangles[i + 1]], at + vertices[triangles[i + 2]]);
                    if (distance < nearest)
                    {
                        nearest = distance;
                        hitInfo.point = ray.origin + ray.direction * distance;
                    }
                }
            }
            return nearest < float.PositiveInfinity;
        }

        /// <summary>
        /// Möller–Trumbore: how far along the ray it meets the triangle, infinity on a miss.
        /// </summary>
        private static float Intersect(Ray ray, Vector3 a, Vector3 b, Vector3 c)
        {
            Vector3 edge1 = b - a;
            Vector3 edge2 = c - a;
            Vector3 p = Cross(ray.direction, edge2);
            float determinant = Dot(edge1, p);
            if (System.Math.Abs(determinant) < 1e-8f)
            {
                return float.PositiveInfinity;
            }
            Vector3 s = ray.origin - a;
            float u = Dot(s, p) / determinant;
            Vector3 q = Cross(s, edge1);
            float v = Dot(ray.direction, q) / determinant;
            float distance = Dot(edge2, q) / determinant;
            if (u < 0f || v < 0f || u + v > 1f || distance < 0f)
            {
                return float.PositiveInfinity;
            }
            return distance;
        }

        private static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        private static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    /// <summary>
    /// Looks straight down on the board: the screen's x and y are the world's x and z.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                GameObject[] tagged = GameObject.FindGameObjectsWithTag("MainCamera");
                return tagged.Length == 0 ? null : tagged[0].GetComponent<Camera>();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0f, -1f, 0f));
        }
    }
}
