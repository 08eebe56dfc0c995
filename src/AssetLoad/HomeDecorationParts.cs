/*
 * Loader for one home decoration's bundle, "home-decoration-" + id. LoadDecorationImage reads
 * texture "decoration" through the base PartsLoader texture load.
 */
namespace AssetLoad
{
    using UnityEngine;

    public class HomeDecorationParts : PartsLoader
    {
        // ID
        private string assetId;

        /// <summary> コンストラクタ</summary>
        public HomeDecorationParts(int id)
        {
            assetId = id.ToString();
        }

        public override string FileName { get { return "home-decoration-" + assetId; } }

        public Texture2D LoadDecorationImage()
        {
            return base.LoadTexture("decoration");
        }
    }
}
