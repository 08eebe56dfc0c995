// Stand-in for the Unity engine: UnityEngine.SkinnedMeshRenderer, a holder of its mesh.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }
}
