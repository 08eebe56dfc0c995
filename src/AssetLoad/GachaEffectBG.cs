/*
 * Loader for a gacha background bundle, "gacha-anim-bg-" + id. LoadBackgroundAsync returns the
 * async load of texture "background", which the caller steps until it ends.
 */
namespace AssetLoad
{
    using System.Collections.Generic;
    using UnityEngine;

    public class GachaEffectBG : PartsLoader
    {
        // ID
        string assetId;

        /// <summary> コンストラクタ</summary>
        public GachaEffectBG( int id)
        {
            assetId = id.ToString();
        }

        public override string FileName { get { return "gacha-anim-bg-" + assetId; } }

        // helper

        public IEnumerator<Texture2D> LoadBackgroundAsync()
        {
            return this.LoadTextureAsync("background");
        }
    }
}
