/*
 * Loader for a homebase bundle whose images are stored as text assets and turned into textures at
 * load time. FileName pads the id to four digits. Both texture loads are overridden to read the
 * TextAsset, build a Texture2D from it with CreateTexture, and then unload the TextAsset.
 */
namespace AssetLoad
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class HomebaseParts : PartsLoader
    {
        // テクスチャ名
        /// <summary> 通常画像テクスチャ名</summary>
        public const string Ordinary = "ordinary";
        /// <summary> ボカシ画像テクスチャ名</summary>
        public const string Blur = "blur";

        // Asset ID
        private string assetId;

        /// <summary> コンストラクタ</summary>
        public HomebaseParts( int id)
        {
            // D4 pads with zeros, so id 5 gives "homebase-0005", while id 12345 keeps all its
            // digits.
            this.assetId = id.ToString("D4");
        }

        /// <summary> AssetBundle ファイル名</summary>
        public override string FileName
        {
            get
            {
                return "homebase-" + assetId;
            }
        }

        public override Texture2D LoadTexture( string name)
        {
            Texture2D texture = null;
            var file = base.LoadText(name);
            if (file != null)
            {
                texture = file.CreateTexture(name);
                Resources.UnloadAsset(file); // ドライブ上の空きが足りないと名前衝突警告が出るので

            }
            return texture;

        }


        public override IEnumerator<Texture2D> LoadTextureAsync( string name)
        {
            Texture2D texture = null;
            var load = base.LoadTextAsync(name);
            // This yields null while the text asset loads. Only the final yield carries the built
            // texture, which is null if no text asset was found.
            while (load.MoveNext())
            {
                yield return texture;
            }


            if (load.Current != null)
            {
                texture = load.Current.CreateTexture(name);
                Resources.UnloadAsset(load.Current); // ドライブ上の空きが足りないと名前衝突警告が出るので
            }
            yield return texture;
        }
    }
}
