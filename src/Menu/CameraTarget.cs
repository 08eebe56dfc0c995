/*
 * Builds a one-triangle mesh at Start and assigns it as the shared mesh of the serialized
 * MeshFilter, with one UV per vertex. ChildActive lets subclasses show or hide every direct child
 * at once.
 */
using UnityEngine;

namespace Menu
{
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class CameraTarget : MonoBehaviour
    {
        [SerializeField]
        private MeshFilter meshFilter;

        private Mesh mesh;

        private Vector3[] vertices;

        private int[] triangles;

        private Vector2[] uvs;

        void Start()
        {
            mesh = new Mesh();

            SimpleMesh();
        }

        private void SimpleMesh()
        {
            mesh.Clear();

            vertices = new Vector3[3];
            vertices[0] = new Vector3(0, 180, 0);
            vertices[1] = new Vector3(-20, -180, 0);
            // Vertices 1 and 2 sit at the same point, so the triangle spans only the line from
            // (0,180) to (-20,-180) and covers no area.
            vertices[2] = new Vector3(-20, -180, 0);

            triangles = new int[3];
            triangles[0] = 0;
            triangles[1] = 1;
            triangles[2] = 2;

            uvs = new Vector2[3];
            uvs[0] = Vector2.zero;
            uvs[1] = Vector2.right;
            uvs[2] = Vector2.up;

            mesh.vertices = vertices;
            mesh.triangles = triangles;
            mesh.uv = uvs;

            // Normals and bounds are recomputed after the vertex data is set, so lighting and
            // culling use the new shape.
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            meshFilter.sharedMesh = mesh;
            meshFilter.sharedMesh.name = "SimpleMesh";
        }

        protected void ChildActive(bool value)
        {
            foreach (Transform trans in transform)
            {
                trans.gameObject.SetActive(value);
            }
        }
    }
}
