// Stand-in for the Unity engine: UnityEngine.Networking.DownloadHandlerAssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        AssetBundle bundle;
        public DownloadHandlerAssetBundle(string url, uint crc) { }
        internal override void Receive(byte[] body) { received = body; bundle = AssetBundle.LoadFromMemory(body); }
        public AssetBundle assetBundle { get { return bundle; } }
        public static AssetBundle GetContent(UnityWebRequest www)
        {
            DownloadHandlerAssetBundle h = www.downloadHandler as DownloadHandlerAssetBundle;
            return h != null ? h.assetBundle : null;
        }
    }
}
