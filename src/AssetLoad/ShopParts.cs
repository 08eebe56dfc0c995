/*
 * Loader bound to the "shop" bundle. Rily and Item name assets in it for callers to pass to the
 * inherited loads.
 */
namespace AssetLoad
{
    using UnityEngine;
    using Nordatro;

    public class ShopParts : PartsLoader
    {
        public const string Rily = "chara_rily_on_mochi"; // リリィ
        public const string Item = "ItemAtlas"; // アイテム画像

        public ShopParts() {}

        public override string FileName { get { return "shop"; } }
    }
}
