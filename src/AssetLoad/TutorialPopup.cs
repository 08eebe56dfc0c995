/*
 * Loader for a tutorial popup bundle named after the constructor argument. LoadTextures turns
 * every TextAsset in that bundle into a texture and unloads each source asset.
 */
namespace AssetLoad
{
    using UnityEngine;

    /// <summary>
    /// チュートリアル画像のバンドル制御
    /// </summary>
    public class TutorialPopup : PartsLoader
    {
        // 非同期とキャストを省略したタイプ

        /// <summary> AssetBundle ファイル名</summary>
        private string assetName;

        /// <summary> コンストラクタ</summary>
        public TutorialPopup( string name)
        {
            // Underscores become hyphens, so "popup_intro_1" opens bundle "popup-intro-1". A null
            // name throws here.
            assetName = name.Replace("_", "-"); // 以降ハイフン
        }


        /// <summary> AssetBundle ファイル名</summary>
        public override string FileName { get { return assetName; } }


        public override Texture2D[] LoadTextures()
        {
            var textAssets = Nordatro.AssetController.Load<TextAsset>(FileName);
            // A null result from AssetController is returned as is.
            if (textAssets == null)
            {
                return null;
            }

            // PNGに変換して返す
            var textures = new Texture2D[textAssets.Length];
            for (var i = 0; i < textAssets.Length; i++)
            {
                textures[i] = textAssets[i].CreateTexture();
                Resources.UnloadAsset(textAssets[i]); // ドライブ上の空きが足りないと名前衝突警告が出るので
            }

            return textures;
        }
    }
}
