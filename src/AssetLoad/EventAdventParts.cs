/*
 * Loader for one id's event-advent bundle; for example, id 3 opens "event-advent-3". Banner names
 * a texture in it for the inherited PartsLoader loads.
 */
using UnityEngine;

namespace AssetLoad
{
    public class EventAdventParts : PartsLoader
    {
        // テクスチャ名
        public const string Banner = "banner";

        // Asset ID
        private string assetId;

        /// <summary> コンストラクタ</summary>
        public EventAdventParts(int id)
        {
            this.assetId = id.ToString();
        }

        /// <summary> AssetBundle ファイル名</summary>
        public override string FileName
        {
            get { return "event-advent-" + assetId; }
        }
    }
}
