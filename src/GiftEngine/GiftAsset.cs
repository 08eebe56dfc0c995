/*
 * Cache of gift sprites keyed by gift type and texture id. LoadGift adds an entry and advances its
 * async load until done, GetItemSprite looks one up, and ClearAsset unloads and forgets all of
 * them.
 */
using Global;
using GiftEngine.UI;
using Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GiftEngine
{
    public class GiftAsset
    {
        private List<AssetLoad.ContentSprite> contents = new List<AssetLoad.ContentSprite>();

        public IEnumerator LoadGift(UserGift gift)
        {
            // Gifts sharing type and texture id share one entry, so a duplicate returns at once
            // without loading again.
            bool isLoaded = this.contents.AnyData(c => c.type == gift.type && c.id == gift.texture_id);

            if (isLoaded)
            {
                yield break;
            }

            AssetLoad.ContentSprite content = new AssetLoad.ContentSprite(gift.type, gift.texture_id);
            // Added before loading finishes, so a second LoadGift for the same key during the load
            // also returns immediately.
            this.contents.Add(content);

            while (content.MoveNextAsync())
            {
                yield return null;
            }
        }

        public Sprite GetItemSprite(UserGift gift)
        {
            AssetLoad.ContentSprite sprite = this.contents.FindData(c => c.type == gift.type && c.id == gift.texture_id);
            // Null when no entry matches the gift.
            return sprite == null ? null : sprite.Sprite;
        }

        public void ClearAsset()
        {
            foreach (AssetLoad.ContentSprite content in this.contents)
            {
                content.Unload();
            }

            this.contents.Clear();
        }
    }
}
