// Stand-in for the Unity engine: UnityEngine.Networking.DownloadHandler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public abstract class DownloadHandler : IDisposable
    {
        protected byte[] received;
        internal virtual void Receive(byte[] body) { received = body; }
        public bool isDone { get { return received != null; } }
        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }
        protected virtual byte[] GetData() { return received; }
        protected virtual string GetText()
        {
            byte[] b = GetData();
            if (b == null) return null;
            int start = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(b, start, b.Length - start);
        }
        public virtual void Dispose() { }
    }
}
