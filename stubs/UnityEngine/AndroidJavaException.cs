// Stand-in for the Unity engine: UnityEngine.AndroidJavaException.
using System;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }
}
