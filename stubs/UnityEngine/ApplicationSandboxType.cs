// Stand-in for the Unity engine: UnityEngine.ApplicationSandboxType.
namespace UnityEngine
{
    public enum ApplicationSandboxType { Unknown = 0, NotSandboxed = 1, Sandboxed = 2, SandboxBroken = 3 }
}
