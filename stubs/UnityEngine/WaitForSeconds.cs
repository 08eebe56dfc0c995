// Stand-in for the Unity engine: UnityEngine.WaitForSeconds.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
}
