// Stand-in for the Unity engine: UnityEngine.Networking.UploadHandler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public abstract class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string contentType { get; set; }
        /// <summary>
        /// Always 1 here; Unity reports the upload's actual progress.
        /// </summary>
        public float progress { get { return 1f; } }
        public virtual void Dispose() { }
    }
}
