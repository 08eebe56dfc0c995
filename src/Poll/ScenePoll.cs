/*
 * Caches the assets for the poll screens: an atlas and background, character icons, a repair
 * character texture, a waist shot and downloaded banners. The Load coroutines are stepped by the
 * caller with MoveNext until they end, and the Get methods then return what is cached. Banners are
 * reference counted per image string through BannerImage, so each LoadBanner needs a matching
 * ReleaseBanner. Clear unloads everything and resets the caches, so every Load afterwards fetches
 * again.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using AssetLoad;

namespace Poll
{
    //バナー画像管理
    public class BannerImage
    {
        /// <summary>
        /// Set by LoadBanner from Downloader.TextureLoad and released by clear.
        /// </summary>
        public IMakenImage image;
        private int counter;

        public void retain()
        {
            counter++;
        }
        /// <summary>
        /// Reference count: after two retains and one release, the count is 1 and the image stays;
        /// the second release brings it to 0 and frees the image. Releasing more often than
        /// retaining also ends in clear.
        /// </summary>
        public void release()
        {
            counter--;
            if(counter<=0)
            {
                clear();
            }
        }
        public void clear()
        {
            // The counter is zeroed as well, so an entry cleared by PollAsset.Clear starts
            // counting again from nothing.
            counter = 0;
            if(image != null)
            {
                image.Release();
                image = null;
            }
        }
    }
    
    /// <summary>
    /// Poll asset cache. Each field stays null or empty until its Load method has been stepped to
    /// the end, and Clear returns them all to that state.
    /// </summary>
    public class PollAsset
    {
        private bool girlLoadAll;
        private Dictionary<string,Texture2D> girlIcons = new Dictionary<string, Texture2D>();
        private Dictionary<string,BannerImage> bannerImages = new Dictionary<string,BannerImage>();
        private Material background;
        private Texture2D characterCran;
        private Texture2D waistShot;
        private Texture2D topBanner;
        private Sprite[] pollAtlas;

        public IEnumerator LoadPollAtlas()
        {
            // The atlas and background are loaded together from one bundle, and only once until
            // Clear sets pollAtlas back to null.
            if (pollAtlas == null)
            {
                using (var asset = new PollParts())
                {
                    var load = asset.LoadBundle();
                    while(load.MoveNext())
                    {
                        yield return null;
                    }
                    pollAtlas = asset.LoadSubAsset<Sprite>("PollAtlas");
                    background = asset.LoadYCgACo("bg_vote");
                }
            }
        }

        /// <summary>
        /// 名前でアトラスのスプライトを取り出す
        /// </summary>
        public Sprite GetPollParts(string name)
        {
            // Looks up a sprite by exact name, so LoadPollAtlas must have finished first.
            return pollAtlas.FindData(sp => sp.name == name);
        }
        public Material GetBackground()
        {
            return background;
        }

        public IEnumerator LoadAllGirlIcon()
        {
            // Once every icon has been loaded, later calls end immediately until Clear resets this
            // flag.
            if (girlLoadAll) yield break;
            using (var asset = new PollGirlIcon())
            {
                var loadBundle = asset.LoadBundle();
                while (loadBundle.MoveNext())
                {
                    yield return null;
                }
                var loadTexture = asset.LoadAllAssetAsync<Texture2D>();
                while (loadTexture.MoveNext())
                {
                    yield return null;
                }
                foreach (var texture in loadTexture.Current)
                {
                    //Unloader.Texture()で中身Destroy
                    if (girlIcons.ContainsKey(texture.name))
                    {
                        Unloader.Texture(girlIcons[texture.name]);
                        girlIcons.Remove(texture.name);
                    }
                    // Entries are keyed by texture name. A name already cached is unloaded and
                    // replaced by the new texture instead of being added twice.
                    girlIcons[texture.name] = texture;
                }
                girlLoadAll = true;
            }
        }
        public IEnumerator LoadGirlIcon(int weaponId)
        {
            var key = weaponId.ToString();
            // Skips the bundle entirely if this weapon's icon is already cached, including icons
            // loaded by LoadAllGirlIcon.
            if (girlIcons.ContainsKey(key)) yield break;
            using (var asset = new PollGirlIcon())
            {
                var loadBundle = asset.LoadBundle();
                while (loadBundle.MoveNext())
                {
                    yield return null;
                }
                var tex = asset.LoadTexture(key);
                // Stored under the texture's own name; GetGirlIcon looks it up by the weapon id
                // string.
                girlIcons[tex.name] = tex;
            }
        }
        public Texture2D GetGirlIcon(int weaponId)
        {
            return girlIcons.TryGetValue(weaponId.ToString());
        }

        public void LoadBanner(string image)
        {
            BannerImage info;
            // Gets or creates the entry and counts this use. The download starts only while the
            // entry has no image, so repeated loads of one banner share a single download.
            if(!bannerImages.TryGetValue(image, out info))
            {
                info = new BannerImage();
                bannerImages.Add(image, info);
            }
            info.retain();
            if(info.image == null)
            {
                string bannerURL = image;
                if(!image.StartsWith("http://"))
                {
                    var root = new Uri(MakenConfig.Asset.URL);
                    var uri = new Uri(root, image);
                    bannerURL = uri.ToString();
                }
                info.image = Downloader.TextureLoad(bannerURL, 3, null);
            }
        }
        /// <summary>
        /// バナー画像を破棄
        /// </summary>
        public void ReleaseBanner(string image)
        {
            BannerImage info;
            // Unknown names are ignored. A known entry frees its image when its count reaches zero
            // but stays in the dictionary.
            if(bannerImages.TryGetValue(image, out info))
            {
                info.release();
            }
        }
        public Texture2D GetBannerImage(string image)
        {
            // After release reaches zero the entry stays in the dictionary with a null image, for
            // which TryGetTexture gives null.
            return bannerImages.ContainsKey(image) ? bannerImages[image].image.TryGetTexture() : null;
        }

        public IEnumerator LoadCharaCran()
        {
            // Loaded once and kept until Clear.
            if (characterCran != null) yield break;
            using (var asset = new RepairParts())
            {
                var load = asset.LoadBundle();
                while (load.MoveNext())
                {
                    yield return null;
                }
                var loadTex = asset.LoadTextureAsync("chara_cran_repair");
                while(loadTex.MoveNext())
                {
                    yield return null;
                }
                characterCran = loadTex.Current;
            }
        }
        public Texture2D GetCharaCran()
        {
            return characterCran;
        }

        public IEnumerator LoadWaistShot(int weaponId)
        {
            // The previous waist shot is unloaded before loading, so only one weapon's waist shot
            // is cached at a time, and GetWaistShot returns the old field until loadTex finishes.
            Unloader.Texture(waistShot);
            using (var asset = new WaistShot(weaponId))
            {
                var loadBundle = asset.LoadBundle();
                while(loadBundle.MoveNext())
                {
                    yield return null;
                }
                var loadTex = asset.LoadTextureAsync("girl");
                while (loadTex.MoveNext())
                {
                    yield return null;
                }
                waistShot = loadTex.Current;
            }
        }
        public Texture2D GetWaistShot()
        {
            return waistShot;
        }
        
        public void Clear()
        {
            // Each texture is unloaded before the dictionaries are emptied; clearing first would
            // lose the references to unload.
            foreach(var val in girlIcons)
            {
                Unloader.Texture(val.Value);
            }
            foreach(var val in bannerImages)
            {
                val.Value.clear();
            }

            girlIcons.Clear();
            bannerImages.Clear();
            // Resetting this flag lets LoadAllGirlIcon fetch every icon again after a Clear.
            girlLoadAll = false;

            AssetLoad.Unloader.Material(background);
            // Each field is set to null after unloading, so the null checks in the Load methods
            // load it again next time.
            background = null;
            AssetLoad.Unloader.Texture(characterCran);
            characterCran = null;
            AssetLoad.Unloader.Texture(waistShot);
            waistShot = null;
            AssetLoad.Unloader.Texture(topBanner);
            topBanner = null;
            AssetLoad.Unloader.Sprites(pollAtlas);
            pollAtlas = null;
        }
    }
}
