/*
 * Loader for the "title" bundle. Its LoadTexture reads the named TextAsset, builds a Texture2D
 * from it and unloads the TextAsset, and a missing asset gives null. The async texture load keeps
 * the base behavior.
 */
namespace AssetLoad
{
    using UnityEngine;
    using Nordatro;


    public class TitleParts : PartsLoader
    {
        public TitleParts() {}

        /// <summary> AssetBundle ファイル名</summary>
        public override string FileName { get { return "title"; } }

        public override Texture2D LoadTexture(string name)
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
    }
}
