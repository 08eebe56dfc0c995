// Stand-in for the Unity engine: UnityEngine.YieldInstruction and the waits that a coroutine yields.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
