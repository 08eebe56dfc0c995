// Stand-in for the Unity engine: UnityEngine.TextAsset, text or bytes held in memory.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data;

        public TextAsset() : this(string.Empty) { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? string.Empty); }
        internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes ?? new byte[0]; }

        public string text
        {
            get
            {
                int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, start, data.Length - start);
            }
        }
        public byte[] bytes { get { return data; } }
        public long dataSize { get { return data.LongLength; } }
        public override string ToString() { return text; }
    }
}
