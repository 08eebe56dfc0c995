/*
 * Cache of story part banner textures keyed by part id. LoadPartBanner is stepped as an
 * enumerator: it loads the StoryParts bundle, then adds one texture per uncached part and yields
 * after each, spreading the work over frames. GetBanner returns null for parts not loaded, and
 * Clear unloads every cached texture and empties the cache.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Model;
using AssetLoad;

namespace Memory
{
    public class MemoryAsset
    {
        Dictionary<int, Texture2D> banners = new Dictionary<int, Texture2D>();

        public IEnumerator LoadPartBanner(UserPart[] userParts)
        {
            // The using block disposes the StoryParts object when the loop ends or when the
            // enumerator is disposed early.
            using (StoryParts asset = new StoryParts())
            {
                IEnumerator loadBundle = asset.LoadBundle();
                while (loadBundle.MoveNext())
                {
                    yield return null;
                }

                foreach (UserPart userPart in userParts)
                {
                    // Skips ids already cached, including duplicates within the same array, so Add
                    // never meets an existing key.
                    if (banners.ContainsKey(userPart.part_id)) continue;

                    // For example, part 3 loads the texture named btn_story_part_3.
                    string name = "btn_story_part_" + userPart.part_id;
                    Texture2D texture = asset.LoadTexture(name);

                    banners.Add(userPart.part_id, texture);

                    yield return null;
                }
            }
        }

        public Texture2D GetBanner(int id)
        {
            return banners.ContainsKey(id) ? banners[id] : null;
        }

        public void Clear()
        {
            foreach (KeyValuePair<int, Texture2D> param in banners)
            {
                Unloader.Texture(param.Value);
            }
            banners.Clear();
        }
    }
}
