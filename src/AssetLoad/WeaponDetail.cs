/*
 * Loader for the "weapon-detail" bundle. ProfileSprites atlas data loads synchronously, and
 * StatusAtlas loads as an iterator whose last Current is the atlas.
 */
namespace AssetLoad
{
    using System.Collections.Generic;
    using UnityEngine;
    using Nordatro;

    public class WeaponDetail : PartsLoader
    {
        public WeaponDetail() {}

        public override string FileName { get { return "weapon-detail"; } }

        public AtlasData LoadProfileSprites()
        {
            return this.LoadAtlasData("ProfileSprites");
        }

        public IEnumerator<AtlasData> LoadStatusAtlas()
        {
            return this.LoadAtlasDataAsync("StatusAtlas");
        }
    }
}
