namespace AssetLoad
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The constants name textures in the partner bundle, with sizes noted beside them. Stand sizes
    /// vary with the unlock state described there.
    /// </summary>
    public class PartnerParts : PartsLoader
    {
        // テクスチャ名
        // 1024x1024
        public const string Thumbnail = "thumbnail";
        // 768x1024
        public const string Stand = "stand";
        // 768x1024 / 768x1360（滅王紋解放状況で差し替え）
        public const string StandM = "stand_m";
        // 768x1170 / 768x1510（滅王紋解放状況で差し替え）
        public const string StandLL = "stand_ll";
        // 804×914
        public const string Battle = "battle";
        public const string Circle = "circle";

        // Asset ID
        private string assetId;

        // コンストラクタ
        public PartnerParts( int id)
        {
            this.assetId = id.ToString();
        }

        // -- Partsメソッド ------------------------------------

        // AssetBundle ファイル名
        public override string FileName
        {
            // For example, id 8 opens bundle "npc-8", and LoadAtlas reads atlas "npc_8" from it.
            get { return "npc-" + assetId; }
        }


        // -- Loadメソッド ------------------------------------

        /// <summary> TextureAtlas データ読込</summary>
        public SmoothMoves.TextureAtlas LoadAtlas()
        {
            string name = "npc_" + assetId;
            return base.LoadAtlas(name);
        }

        /// <summary> TextureAtlas データ読込</summary>
        public IEnumerator<SmoothMoves.TextureAtlas> LoadAtlasAsync()
        {
            string name = "npc_" + assetId;

            // ロード
            var load = base.LoadAtlasAsync(name);
            // Yields null while loading, then the atlas once.
            while (load.MoveNext())
            {
                yield return null;
            }

            // After the loop, Current holds the last value yielded by the base load, which is the
            // atlas or null.
            yield return load.Current;
        }
    }
}
