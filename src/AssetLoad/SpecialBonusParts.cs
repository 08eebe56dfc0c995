/*
 * Loader for the "special-bonus" bundle that returns an atlas in two parts: the sprites under the
 * luminance texture, and the chrominance texture on its own.
 */
namespace AssetLoad
{
    using UnityEngine;
    using Nordatro;

    public class SpecialBonusParts : PartsLoader
    {
        public SpecialBonusParts() {}

        public override string FileName { get { return "special-bonus"; } }

        public Sprite[] LoadSprites()
        {
            return this.LoadSubAsset<Sprite>("SpecialBonusAtlas_luminance");
        }

        public Texture2D LoadChrominance()
        {
            // 色情報は減色してビットが減らないので
            return this.LoadTexture("SpecialBonusAtlas_chrominance");
        }
    }
}
