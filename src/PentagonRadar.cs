/*
 * Draws a five-spoke radar chart as a mesh. SetParameter stores one level per element, and
 * Rendering builds a new Mesh from a shared center point plus one point per element, then assigns
 * it to a MeshFilter. Each element's table maps a level from -4 to 5 to a position on a straight
 * spoke running out from the center (0, -14), so level -4 sits on the center and level 5 at the
 * tip. The mesh is a fan of five triangles around the center. SetParameter, or the serialized
 * Inspector values, must hold valid levels before Rendering is called.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Radar Chart
/// need : MeshRenderer, MeshFilter
/// </summary>
public class PentagonRadar : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Six vertices: the center at index 0 and one outer point per element.
    /// </summary>
    private int vertexCount = 6;
    private Mesh mesh;
    private MeshFilter filter;
    private int[] triangles;
    private Vector2[] uvs;
    private Vector3[] vertices;

    /// <summary>
    /// Levels used as keys into the tables below; any value outside -4 to 5 makes SetVertices throw
    /// KeyNotFoundException.
    /// </summary>
    [SerializeField]
    private int fireKey;
    [SerializeField]
    private int waterKey;
    [SerializeField]
    private int windKey;        
    [SerializeField]
    private int lightKey;
    [SerializeField]
    private int darkKey;

    /// <summary>
    /// Along the fire spoke each step adds about 8.2 units of y: level 0 gives 18.9, which is 32.9
    /// above the center at -14, and level 5 reaches 60.
    /// </summary>
    Dictionary<int, Vector3> fireList = new Dictionary<int, Vector3>
        {
            { 5,new Vector3(0, 60, 0) },
            { 4,new Vector3(0, 51.8f, 0) },
            { 3,new Vector3(0, 43.6f, 0) },
            { 2,new Vector3(0, 35.3f, 0) },
            { 1,new Vector3(0, 27.1f, 0) },
            { 0,new Vector3(0, 18.9f, 0) },
            { -1,new Vector3(0, 10.7f, 0) },
            { -2, new Vector3 (0, 2.4f, 0) },
            { -3,new Vector3(0, -5.8f, 0) },
            { -4,new Vector3(0, -14, 0) }
        };

    Dictionary<int, Vector3> waterList = new Dictionary<int, Vector3>
        {
            { 5,new Vector3(-71, 8.5f, 0) },
            { 4,new Vector3(-63.1f, 6, 0) },
            { 3,new Vector3(-55.2f, 3.5f, 0) },
            { 2,new Vector3(-47.3f, 1, 0) },
            { 1,new Vector3(-39.4f, -1.5f, 0) },
            { 0,new Vector3(-31.6f, -4, 0) },
            { -1,new Vector3(-23.7f, -6.5f, 0) },
            { -2, new Vector3 (-15.8f, -9, 0) },
            { -3,new Vector3(-7.9f, -11.5f, 0) },
            { -4,new Vector3(0, -14, 0) }
        };

    Dictionary<int, Vector3> windList = new Dictionary<int, Vector3>
        {
            { 5,new Vector3(-44, -74, 0) },
            { 4,new Vector3(-39.1f, -67.3f, 0) },
            { 3,new Vector3(-34.2f, -60.7f, 0) },
            { 2,new Vector3(-29.3f, -54, 0) },
            { 1,new Vector3(-24.4f, -47.3f, 0) },
            { 0,new Vector3(-19.6f, -40.7f, 0) },
            { -1,new Vector3(-14.7f, -34, 0) },
            { -2, new Vector3 (-9.8f, -27.3f, 0) },
            { -3,new Vector3(-4.9f, -20.7f, 0) },
            { -4,new Vector3(0, -14, 0) }
        };

    Dictionary<int, Vector3> lightList = new Dictionary<int, Vector3>
        {
            { 5,new Vector3(44.5f, -74, 0) },
            { 4,new Vector3(39.6f, -67.3f, 0) },
            { 3,new Vector3(34.6f, -60.7f, 0) },
            { 2,new Vector3(29.7f, -54, 0) },
            { 1,new Vector3(24.7f, -47.3f, 0) },
            { 0,new Vector3(19.8f, -40.7f, 0) },
            { -1,new Vector3(14.8f, -34, 0) },
            { -2, new Vector3 (9.9f, -27.3f, 0) },
            { -3,new Vector3(4.9f, -20.7f, 0) },
            { -4,new Vector3(0, -14, 0) }
        };

    Dictionary<int, Vector3> darkList = new Dictionary<int, Vector3>
        {
            { 5,new Vector3(71, 8.5f, 0) },
            { 4,new Vector3(63.1f, 6, 0) },
            { 3,new Vector3(55.2f, 3.5f, 0) },
            { 2,new Vector3(47.3f, 1, 0) },
            { 1,new Vector3(39.4f, -1.5f, 0) },
            { 0,new Vector3(31.6f, -4, 0) },
            { -1,new Vector3(23.7f, -6.5f, 0) },
            { -2, new Vector3 (15.8f, -9, 0) },
            { -3,new Vector3(7.9f, -11.5f, 0) },
            { -4,new Vector3(0, -14, 0) }
        };

    #endregion

    public void Rendering()
    {
        vertices = new Vector3[vertexCount];
        triangles = new int[vertexCount];
        uvs = new Vector2[vertexCount];

        CreatePentagon();
    }

    /// <summary>
    /// Only stores the levels; nothing is redrawn until Rendering runs.
    /// </summary>
    public void SetParameter(int fire, int water, int wind, int light, int dark)
    {
        fireKey = fire;
        waterKey = water;
        windKey = wind;
        lightKey = light;
        darkKey = dark;
    }

    /// <summary>
    /// Set vertices
    /// </summary>
    private void SetVertices()
    {
        // The index order is center, wind, water, fire, dark, light, and SetTriangles depends on
        // it.
        vertices = new Vector3[6] {
            new Vector3(0, -14, 0),
            windList[windKey],
            waterList[waterKey],
            fireList[fireKey],
            darkList[darkKey],
            lightList[lightKey]
        };

        mesh.vertices = vertices;
    }

    /// <summary>
    /// set Uvs
    /// </summary>
    private void SetUvs()
    {
        // One UV per vertex, in the same index order as SetVertices.
        uvs = new Vector2[6] {
            new Vector2 (2,1),
            new Vector2 (2,1),
            new Vector2 (1,2),
            new Vector2 (1,2),
            new Vector2 (2,1),
            new Vector2 (2,1)
        };

        mesh.uv = uvs;
    }

    /// <summary>
    /// set triangles
    /// </summary>
    private void SetTriangles()
    {
        //wind:1, water:2, fire:3, dark:4, light:5
        triangles = new int[15] {
            0,3,4,
            0,4,5,
            0,5,1,
            0,1,2,
            0,2,3
        };

        // Each triple starts at the center and walks fire, dark, light, wind, water. With x to the
        // right and y up, this runs clockwise, the winding Unity treats as front-facing for a
        // camera looking down +z.
        mesh.triangles = triangles;
    }

    private void CreatePentagon()
    {
        // The MeshFilter is added once and cached, so repeated Rendering calls reuse it while
        // building a new Mesh each time.
        if (filter == null)
        {
            filter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
        }
        mesh = new Mesh();

        mesh.Clear();

        // Vertices must be assigned before triangles, because Unity rejects triangle indices that
        // point past the current vertex array.
        SetVertices();
        SetTriangles();
        SetUvs();

        // Normals are computed from the triangles, so this must follow SetTriangles; bounds are
        // recomputed for the new vertex positions.
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        mesh.Optimize();

        

        filter.sharedMesh = mesh;
        filter.sharedMesh.name = "TestMesh";
    }
}
