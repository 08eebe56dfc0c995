/*
 * Reads the texture named map from the bundle dungeon-map- plus the unpadded id, so 3 gives
 * dungeon-map-3.
 */
using UnityEngine;

namespace AssetLoad
{
    public class DungeonMapParts : PartsLoader
    {
        private string assetId;

        public DungeonMapParts(int id)
            : base()
        {
            assetId = id.ToString();
        }

        public override string FileName { get { return "dungeon-map-" + assetId; } }

        public Texture2D LoadMap()
        {
            return LoadTexture("map");
        }
    }
}
