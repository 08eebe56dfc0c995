// Stand-in for the Unity engine: UnityEngine.UserAuthorization.
namespace UnityEngine
{
    public enum UserAuthorization { WebCam = 1, Microphone = 2 }
}
