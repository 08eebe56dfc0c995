/*
 * Caches story images by URL and background materials by id, so each asset is fetched once. Its
 * coroutine loaders are stepped frame by frame by the setup and paging tasks. Lookups return null
 * for anything not yet loaded. A single background can be released when pages change, and Clear
 * releases every cached image and material when the story goes back to standby.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Story
{
    public class StoryAsset
    {
        private Dictionary<string, IMakenImage> images = new Dictionary<string, IMakenImage>();
        private Dictionary<int, Material> backgrounds = new Dictionary<int, Material>();

        public StoryAsset()
        {
        }

        public IEnumerator LoadImage(string url)
        {
            // The entry is stored before the download finishes, so a second LoadImage for the same
            // URL returns at once instead of waiting again.
            if (!images.ContainsKey(url))
            {
                bool isLoad = true;
                images[url] = AssetLoad.Downloader.TextureLoad(url, 3, () => isLoad = false);
                while (isLoad)
                    yield return null;
            }
        }

        public Sprite GetImage(string url)
        {
            return images.ContainsKey(url) ? images[url].sprite : null;
        }
        public IEnumerator LoadBackground(int id)
        {
            // An id already cached ends the coroutine on its first MoveNext, which is how callers
            // skip reloading a background they already hold.
            if (backgrounds.ContainsKey(id))
                yield break;
            using (AssetLoad.StoryBG asset = new AssetLoad.StoryBG(id))
            {
                var load = asset.LoadBundle();
                while (load.MoveNext())
                {
                    yield return null;
                }
                var async = asset.LoadBackgroundAsync();
                while (async.MoveNext())
                {
                    yield return null;
                }
                backgrounds.Add(id, async.Current);
            }
        }

        public Material Background(int id)
        {
            return backgrounds.ContainsKey(id) ? backgrounds[id] : null;
        }

        public void RemoveBackground(int id)
        {
            if (backgrounds.ContainsKey(id))
            {
                AssetLoad.Unloader.Material(backgrounds[id]);
                backgrounds.Remove(id);
            }
        }

        /// <summary>
        /// メモリのクリア.
        /// </summary>
        public void Clear()
        {
            foreach (var texture in images)
            {
                texture.Value.Release();
            }
            images.Clear();
            foreach (var material in backgrounds)
            {
                AssetLoad.Unloader.Material(material.Value);
            }
            backgrounds.Clear();
        }
    }
}
