/*
 * Bundles the art one weapon needs in battle: its parts atlas, normal and broken thumbnails, and
 * normal and broken stand images. Clear releases all of them together.
 */
using AssetLoad;
using SmoothMoves;
using UnityEngine;

namespace BattleEngine
{
    public class WeaponTexture
    {
        public WeaponTexture(TextureAtlas partsAtlas, Texture2D thumbnailNormal, Texture2D thumbnailBreak, Texture2D standNormal, Texture2D standBreak)
        {
            PartsAtlas = partsAtlas;
            ThumbnailNormal = thumbnailNormal;
            ThumbnailBreak = thumbnailBreak;
            StandNormal = standNormal;
            StandBreak = standBreak;
        }

        public TextureAtlas PartsAtlas { get; private set; }
        public Texture2D ThumbnailNormal { get; private set; }
        public Texture2D ThumbnailBreak { get; private set; }
        public Texture2D StandNormal { get; private set; }
        public Texture2D StandBreak { get; private set; }

        public void Clear()
        {
            // The atlas's material goes through Resources.UnloadAsset and each texture through
            // Unloader. The properties still point at those assets after Clear.
            Resources.UnloadAsset(PartsAtlas.material);
            Unloader.Texture(ThumbnailNormal);
            Unloader.Texture(ThumbnailBreak);
            Unloader.Texture(StandNormal);
            Unloader.Texture(StandBreak);
        }
    }
}
