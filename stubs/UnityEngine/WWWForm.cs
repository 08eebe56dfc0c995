// Stand-in for the Unity engine: UnityEngine.WWWForm, a form body built in memory.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> fieldNames = new List<string>();
        readonly List<byte[]> formData = new List<byte[]>();
        readonly List<string> fileNames = new List<string>();
        readonly List<string> types = new List<string>();
        readonly string boundary = "----UnityStandIn" + System.Guid.NewGuid().ToString("N");
        bool containsFiles;

        public WWWForm() { }

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e)
        {
            fieldNames.Add(fieldName); fileNames.Add(null); formData.Add(e.GetBytes(value ?? string.Empty)); types.Add("text/plain; charset=\"" + e.WebName + "\"");
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            containsFiles = true;
            fieldNames.Add(fieldName); fileNames.Add(fileName ?? fieldName + ".dat"); formData.Add(contents ?? new byte[0]); types.Add(mimeType ?? "application/octet-stream");
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = containsFiles ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream m = new MemoryStream();
                if (containsFiles)
                {
                    for (int i = 0; i < fieldNames.Count; i++)
                    {
                        Write(m, "--" + boundary + "\r\n");
                        string disp = "Content-Disposition: form-data; name=\"" + fieldNames[i] + "\"";
                        if (fileNames[i] != null) disp += "; filename=\"" + fileNames[i] + "\"";
                        Write(m, disp + "\r\nContent-Type: " + types[i] + "\r\n\r\n");
                        m.Write(formData[i], 0, formData[i].Length);
                        Write(m, "\r\n");
                    }
                    Write(m, "--" + boundary + "--\r\n");
                }
                else
                {
                    for (int i = 0; i < fieldNames.Count; i++)
                    {
                        if (i > 0) Write(m, "&");
                        Write(m, WWW.EscapeURL(fieldNames[i]) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(formData[i])));
                    }
                }
                return m.ToArray();
            }
        }

        static void Write(MemoryStream m, string s) { byte[] b = Encoding.UTF8.GetBytes(s); m.Write(b, 0, b.Length); }
    }
}
