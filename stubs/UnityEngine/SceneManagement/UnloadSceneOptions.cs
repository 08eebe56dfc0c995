// Stand-in for the Unity engine: UnityEngine.SceneManagement.UnloadSceneOptions.
namespace UnityEngine.SceneManagement
{
    public enum UnloadSceneOptions { None = 0, UnloadAllEmbeddedSceneObjects = 1 }
}
