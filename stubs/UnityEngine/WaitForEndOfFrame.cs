// Stand-in for the Unity engine: UnityEngine.WaitForEndOfFrame.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
        public WaitForEndOfFrame() { }
    }
}
