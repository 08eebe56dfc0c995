/*
 * Loads the SmoothMoves texture atlas for one enemy: id 8 reads enemy_npc_8 from the bundle
 * enemy-npc-8, either synchronously or through PartsLoader's async enumerator.
 */
using SmoothMoves;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
    public class EnemyNPC : PartsLoader
    {
        string assetId;

        public EnemyNPC(int id) : base() { assetId = id.ToString(); }

        public override string FileName { get { return "enemy-npc-" + assetId; } }

        public TextureAtlas LoadAtlas()
        {
            var name = "enemy_npc_" + assetId;
            return LoadAtlas(name);
        }

        public IEnumerator<TextureAtlas> LoadAtlasAsync()
        {
            var name = "enemy_npc_" + assetId;
            return LoadAtlasAsync(name);
        }
    }
}
