/*
 * Loads banner textures by URL into a cache shared by all instances, with a shared lock set so
 * only one download per URL runs at a time. LoadImage waits while another load holds the URL,
 * skips if the texture is cached or this instance was destroyed, and otherwise downloads; if
 * Destroy was called meanwhile, the downloaded texture is discarded.
 */
using AssetLoad;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HomeEngine
{
    public class BannerImage
    {
        bool destroy;

        /// <summary>
        /// Shared across instances, so Destroy on one instance removes the texture for every
        /// instance with that URL.
        /// </summary>
        private static Dictionary<string, Texture2D> images = new Dictionary<string, Texture2D>();

        /// <summary>
        /// URLs with a download in progress; the download's finish callback removes the entry.
        /// </summary>
        private static HashSet<string> lockUrl = new HashSet<string>();

        public BannerImage(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }

        public Texture2D Image
        {
            get { return images.ContainsKey(Url) ? images[Url] : null; }
        }

        private void CacheDestroy()
        {
            if (images.ContainsKey(Url))
            {
                Object.Destroy(images[Url]);
                images.Remove(Url);
            }
        }

        public void Destroy()
        {
            CacheDestroy();
            destroy = true;
        }

        public IEnumerator LoadImage()
        {
            while (lockUrl.Contains(Url))
            {
                yield return null;
            }

            if (destroy || images.ContainsKey(Url))
            {
                yield break;
            }

            lockUrl.Add(Url);

            // The first callback stores the texture under the URL; the second clears the lock,
            // which ends the wait below.
            Downloader.TextureLoad(Url, 1, texture => images[Url] = texture, () =>
            {
                lockUrl.Remove(Url);
            });

            while (lockUrl.Contains(Url))
            {
                yield return null;
            }

            // A Destroy that arrived during the download removes the texture just cached.
            if (destroy)
            {
                CacheDestroy();
            }
        }
    }
}
