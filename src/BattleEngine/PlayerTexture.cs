/*
 * Holds a player's parts atlas and thumbnail texture. Clear unloads the atlas material through
 * Resources.UnloadAsset and passes the thumbnail to Unloader.Texture, so neither should be used
 * after Clear.
 */
using SmoothMoves;
using UnityEngine;
using AssetLoad;


namespace BattleEngine
{
    public class PlayerTexture
    {
        public TextureAtlas PartsAtlas { get; private set; }

        public Texture2D Thumbnail { get; private set; }

        public PlayerTexture(TextureAtlas partsAtlas, Texture2D thumbnail)
        {
            PartsAtlas = partsAtlas;
            Thumbnail = thumbnail;
        }

        public void Clear()
        {
            Resources.UnloadAsset(PartsAtlas.material);
            Unloader.Texture(Thumbnail);
        }
    }
}
