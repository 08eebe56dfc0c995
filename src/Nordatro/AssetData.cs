/*
 * Records one opened bundle with its version and download progress, plus a retain count that async
 * loads raise while they run, so that a close waits for them.
 */
using UnityEngine;

namespace Nordatro
{
    public class AssetData : ILoadData
    {
        public string name { get; set; }

        public int version { get; set; }

        public float progress { get; set; }

        public AssetBundle bundle { get; set; }

        private int counter;

        public int RetainCount { get { return counter; } }

        public void Retain()
        {
            counter++;
        }

        public void Release()
        {
            counter = Mathf.Max(0, counter - 1);
        }
    }
}
