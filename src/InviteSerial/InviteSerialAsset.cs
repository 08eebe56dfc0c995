/*
 * Loads and holds the textures the invite-serial screens draw: a set of named part textures from a
 * SpellPublishParts bundle, and reward images chosen by reward type. The loaders are coroutines
 * that must be stepped to the end before the matching getters are used. Clear unloads the parts
 * and releases both reward texture caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Model;
using AssetLoad;
using Nordatro;

namespace InviteSerial
{
    public class InviteSerialAsset
    {
        /// <summary>
        /// Null until LoadParts finishes and again after Clear.
        /// </summary>
        private Texture2D[] textureParts = null;

        private GirlsTexture girls = new GirlsTexture();
        private SoulsTexture souls = new SoulsTexture();


        public IEnumerator LoadParts()
        {
            // The bundle asset is disposed when this block ends, after the texture array has been
            // read from it.
            using (SpellPublishParts asset = new SpellPublishParts())
            {
                IEnumerator loadBundle = asset.LoadBundle();
                while (loadBundle.MoveNext())
                    yield return null;

                IEnumerator<Texture2D[]> loadTextures = asset.LoadTexturesAsync();
                while (loadTextures.MoveNext())
                    yield return null;

                // Current holds the loaded array once the enumerator has run out.
                textureParts = loadTextures.Current;
            }
        }

        public Texture2D FindParts(string name)
        {
            // Returns the first texture whose name matches exactly, or null if none matches;
            // LoadParts must have finished first, since Array.Find rejects a null array.
            return System.Array.Find(textureParts, delegate (Texture2D tex)
            {
                return tex.name == name;
            });
        }


        public IEnumerator LoadReward(InviteSerialReward reward)
        {
            // Only "Weapon" and "Job" rewards load anything; other types finish at once, and
            // GetReward takes their icon from ItemIcon by item_id.
            if ("Weapon" == reward.type)
            {
                var tex = girls.LoadIcon(reward.texture_id, false, false, false);
                while (!tex.complete)
                    yield return null;
            }
            else if ("Job" == reward.type)
            {
                var tex = souls.LoadThumbnail(reward.texture_id, false, false);
                while (!tex.complete)
                    yield return null;
            }
        }

        public Sprite GetReward(InviteSerialReward reward)
        {
            if ("Weapon" == reward.type)
                return girls.GetIcon(reward.texture_id, false).TryGetSprite();
            else if ("Job" == reward.type)
                return souls.GetThumbnail(reward.texture_id).TryGetSprite();
            else
                return ItemIcon.GetIcon(reward.item_id);
        }

        public void Clear()
        {
            if (textureParts != null)
            {
                // Each part texture is unloaded one by one before the array is dropped.
                foreach (Texture2D tex in textureParts)
                    AssetLoad.Unloader.Texture(tex);

                textureParts = null;
            }

            girls.AllRelease();
            souls.AllRelease();
        }
    }
}
