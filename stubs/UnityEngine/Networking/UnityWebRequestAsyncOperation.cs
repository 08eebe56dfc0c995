// Stand-in for the Unity engine: UnityEngine.Networking.UnityWebRequestAsyncOperation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest request;
        volatile bool ready;
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { this.request = request; }
        public UnityWebRequest webRequest { get { return request; } }
        // The response arrives on a worker thread; the frame loop completes the operation on the next frame.
        internal void MarkDone() { ready = true; Engine.FinishOnMainThread(this); }
    }
}
