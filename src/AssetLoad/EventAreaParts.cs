/*
 * Loader for one event area's bundle; for example, id 7 maps to "event-area-7". Banner and Confirm
 * name textures inside it, which are read through the inherited PartsLoader load methods.
 */
using UnityEngine;

namespace AssetLoad
{
    public class EventAreaParts : PartsLoader
    {
        // テクスチャ名
        public const string Banner = "banner";
        public const string Confirm = "confirm";

        // Asset ID
        private string assetId;

        /// <summary> コンストラクタ</summary>
        public EventAreaParts( int id)
        {
            this.assetId = id.ToString();
        }

        /// <summary> AssetBundle ファイル名</summary>
        public override string FileName
        {
            get { return "event-area-" + assetId; }
        }
    }
}
