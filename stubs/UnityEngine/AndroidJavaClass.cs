// Stand-in for the Unity engine: UnityEngine.AndroidJavaClass.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
