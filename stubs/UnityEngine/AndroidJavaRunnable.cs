// Stand-in for the Unity engine: UnityEngine.AndroidJavaRunnable.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();
}
