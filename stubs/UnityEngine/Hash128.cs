// Stand-in for the Unity engine: UnityEngine.Hash128.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Hash128
    {
        readonly ulong u0, u1;
        public Hash128(uint a, uint b, uint c, uint d) { u0 = ((ulong)b << 32) | a; u1 = ((ulong)d << 32) | c; }
        public bool isValid { get { return u0 != 0 || u1 != 0; } }
        public override string ToString() { return u0.ToString("x16") + u1.ToString("x16"); }
        /// <summary>
        /// Ignores hashString and returns the default hash, unlike Unity, which parses the string's
        /// hex digits.
        /// </summary>
        public static Hash128 Parse(string hashString)
        {
            Hash128 h = default(Hash128);
            return h;
        }
    }
}
