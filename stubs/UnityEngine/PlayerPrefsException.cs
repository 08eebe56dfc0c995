// Stand-in for the Unity engine: UnityEngine.PlayerPrefsException.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class PlayerPrefsException : System.Exception
    {
        public PlayerPrefsException(string error) : base(error) { }
    }
}
