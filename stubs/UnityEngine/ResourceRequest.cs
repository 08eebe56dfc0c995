// Stand-in for the Unity engine: UnityEngine.ResourceRequest.
using System;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }
}
