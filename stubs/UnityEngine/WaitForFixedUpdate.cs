// Stand-in for the Unity engine: UnityEngine.WaitForFixedUpdate.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
        public WaitForFixedUpdate() { }
    }
}
