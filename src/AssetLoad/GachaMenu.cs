/*
 * Loader for the "gacha-menu" bundle. It returns its "GachaMenuAtlas" atlas data either
 * synchronously or as an iterator whose last Current is the atlas.
 */
namespace AssetLoad
{
    using System.Collections.Generic;
    using Global.UI;
    using Nordatro;
    using UnityEngine;

    public class GachaMenu : PartsLoader
    {
        public GachaMenu() {}

        public override string FileName { get { return "gacha-menu"; } }

        // helper

        public AtlasData LoadMenuAtlas()
        {
            return this.LoadAtlasData("GachaMenuAtlas");
        }

        public IEnumerator<AtlasData> LoadMenuAtlasAsync()
        {
            return this.LoadAtlasDataAsync("GachaMenuAtlas");
        }
    }
}
