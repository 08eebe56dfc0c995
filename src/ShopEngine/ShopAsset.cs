/*
 * Holds shop images loaded from asset bundles: weapon textures keyed by weapon id, the item atlas
 * and one character texture, signboards and backgrounds keyed by name, and downloaded
 * advertisement images counted per URL. The Load methods are coroutines that the caller steps or
 * runs, and each one skips keys it already has. Get methods return null until their entry exists.
 * Clear unloads everything and empties every table.
 */
using AssetLoad;
using Nordatro;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace ShopEngine
{
    /// <summary>
    /// ショップアセットObject.
    /// </summary>
    public class ShopAsset
    {
        /// <summary>
        /// item atlas.
        /// </summary>
        private AtlasData itemAtlas;
        /// <summary>
        /// Texture Rily.
        /// </summary>
        private Texture2D cutinRily;

        /// <summary>
        /// weapon資産.
        /// </summary>
        private Dictionary<int, WeaponParts> weaponAssets = new Dictionary<int, WeaponParts>();
        /// <summary>
        /// Weapon画像.
        /// </summary>
        private Dictionary<int, Texture2D> weaponTextures = new Dictionary<int, Texture2D>();

        /// <summary>
        /// WeaponTexture取得.
        /// </summary>
        /// <returns>The weapon image.</returns>
        /// <param name="id">Identifier.</param>
        public Texture2D GetWeaponImage(int id)
        {
            // Returns null for an id that has not loaded yet or was never queued.
            return (weaponTextures.ContainsKey(id)) ? weaponTextures[id] : null;
        }

        /// <summary>
        /// 武器画像読み込み.
        /// </summary>
        /// <returns>The weapon asset.</returns>
        public IEnumerator LoadWeaponAsset()
        {
            // Stays true, so every pass that has an active slot keeps the loop going.
            var isSleep = true;

            var loadQueue = new Queue<int>();

            // Load対象登録
            foreach (var item in ShopManager.Data.UserWeapons)
            {
                loadQueue.Enqueue(item.Value.weapon_id);
            }

            // Up to 10 weapons load side by side, each slot advanced one step per frame.
            var max = 10;

            var isLoad = true;
            var loadArray = new IEnumerator[max];
            while (isLoad)
            {
                isLoad = false;
                for (var i = 0; i < max; ++i)
                {
                    // An empty slot takes the next queued id. Example: with 23 ids, slots 0-9
                    // start ids 1-10, and each later id starts on the pass after a slot finishes.
                    if (loadArray[i] == null)
                    {
                        // ロードセットする
                        if (0 < loadQueue.Count)
                        {
                            loadArray[i] = LoadWeapon(loadQueue.Dequeue());
                        }
                    }

                    if (loadArray[i] != null)
                    {
                        // ロードします
                        if (loadArray[i].MoveNext() == false)
                        {
                            loadArray[i] = null;
                        }
                        // Set even when the slot has just finished, so the loop ends one empty
                        // pass after the last load completes.
                        isLoad |= isSleep;
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// 武器画像を読み込む.
        /// </summary>
        /// <returns>The weapon.</returns>
        /// <param name="id">Identifier.</param>
        private IEnumerator LoadWeapon(int id)
        {
            // Skips ids already loading or loaded, so a duplicate id finishes on its first step.
            if (weaponAssets.ContainsKey(id) || weaponTextures.ContainsKey(id))
            {
                yield break;
            }

            var asset = new WeaponParts(id);
            // Listed while loading, so Clear disposes a bundle whose load is still in flight.
            weaponAssets.Add(id, asset);

            var load = asset.LoadBundle();
            while (load.MoveNext())
            {
                yield return null;
            }

            // An existing texture for the id is kept rather than replaced.
            if (weaponTextures.ContainsKey(id) == false)
            {
                var texture = asset.LoadTexture("stand_s1");
                weaponTextures.Add(id, texture);
            }

            // Only the texture is kept; the bundle object is disposed and dropped from the
            // in-flight table.
            asset.Dispose();
            weaponAssets.Remove(id);
        }

        /// <summary>
        /// ショップアセットを読み込む.
        /// </summary>
        /// <returns>The shop asset.</returns>
        /// <param name="isRily">If set to <c>true</c> is rily.</param>
        public IEnumerator LoadShopAsset(bool isRily)
        {
            // The using disposes the ShopParts object once the atlas and texture have been taken
            // from it.
            using (var asset = new ShopParts())
            {
                var load = asset.LoadBundle();
                while (load.MoveNext())
                {
                    yield return null;
                }

                // A previous atlas is handed to Unloader before it is replaced.
                if (itemAtlas != null)
                {
                    Unloader.AtlasData(itemAtlas);
                }
                itemAtlas = asset.LoadAtlasData("ItemAtlas");

                // With isRily false, the texture from an earlier call is left as it was.
                if (isRily)
                {
                    if (cutinRily != null)
                    {
                        Unloader.Texture(cutinRily);
                    }
                    cutinRily = asset.LoadTexture("chara_rily_on_mochi");
                }
            }
        }

        /// <summary>
        /// アイテム画像取得.
        /// </summary>
        /// <returns>The icon.</returns>
        /// <param name="texName">Tex name.</param>
        public Sprite ItemIcon(string texName)
        {
            // Returns null until LoadShopAsset has set the atlas.
            return (itemAtlas != null) ? itemAtlas.FindSprite(texName) : null;
        }

        /// <summary>
        /// Texture Rily取得.
        /// </summary>
        /// <returns>The image.</returns>
        public Texture2D RilyImage()
        {
            return cutinRily;
        }

        /// <summary>
        /// 看板画像.
        /// </summary>
        private Dictionary<string, Texture2D> signboards = new Dictionary<string, Texture2D>();

        /// <summary>
        /// 背景.
        /// </summary>
        private Dictionary<string, Material> backgrounds = new Dictionary<string, Material>();

        /// <summary>
        /// 広告画像(URL毎の参照カウント).
        /// </summary>
        private Dictionary<string, ShopAdvertise> advertises = new Dictionary<string, ShopAdvertise>();

        /// <summary>
        /// 看板画像読み込み. Names already loaded are skipped.
        /// </summary>
        public IEnumerator LoadSignboard(string[] names)
        {
            using (var asset = new SignboardParts())
            {
                var load = asset.LoadBundle();
                while (load.MoveNext())
                {
                    yield return null;
                }

                // Names load one after another; a repeated name in the array is skipped once its
                // first copy has been stored.
                foreach (var name in names)
                {
                    if (signboards.ContainsKey(name))
                    {
                        continue;
                    }
                    var loadTex = asset.LoadTextureAsync(name);
                    while (loadTex.MoveNext())
                    {
                        yield return null;
                    }
                    // The texture is read from Current after the enumerator has finished.
                    signboards[name] = loadTex.Current;
                }
            }
        }

        public Texture2D GetSignboard(string name)
        {
            return signboards.ContainsKey(name) ? signboards[name] : null;
        }

        /// <summary>
        /// 背景読み込み. A name already loaded is skipped.
        /// </summary>
        public IEnumerator LoadBackground(string name)
        {
            // The check runs before the bundle is opened, so a name that is already loaded costs
            // no bundle load.
            if (backgrounds.ContainsKey(name))
            {
                yield break;
            }
            using (var asset = new BackgroundParts(0))
            {
                var load = asset.LoadBundle();
                while (load.MoveNext())
                {
                    yield return null;
                }

                var loadMat = asset.LoadYCgACoAsync(name);
                while (loadMat.MoveNext())
                {
                    yield return null;
                }
                backgrounds[name] = loadMat.Current;
            }
        }

        public Material GetBackground(string name)
        {
            return backgrounds.ContainsKey(name) ? backgrounds[name] : null;
        }

        /// <summary>
        /// 広告画像読み込み. Each call retains the image once; the first one starts the download.
        /// </summary>
        public void LoadAdvertiseEnqueue(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            ShopAdvertise advertise;
            if (!advertises.TryGetValue(url, out advertise))
            {
                advertise = new ShopAdvertise();
                advertises.Add(url, advertise);
            }
            // The download starts whenever the entry has no image, not only when the entry is new.
            if (advertise.image == null)
            {
                advertise.image = Downloader.TextureLoad(url, 3, () => { });
            }
            // The retain happens even when an earlier call started the download.
            advertise.retain();
        }

        /// <summary>
        /// 広告画像解放. The image is released once nothing retains it.
        /// </summary>
        public void ReleaseAdvertiseEnqueue(string url)
        {
            ShopAdvertise advertise;
            if (!string.IsNullOrEmpty(url) && advertises.TryGetValue(url, out advertise))
            {
                // The entry stays in the table; only its release runs.
                advertise.release();
            }
        }

        /// <summary>
        /// 広告画像取得. Null until the download has finished.
        /// </summary>
        public Texture2D GetAdvertise(string url)
        {
            ShopAdvertise advertise;
            if (string.IsNullOrEmpty(url) || !advertises.TryGetValue(url, out advertise))
            {
                return null;
            }
            // Only an RMakenImage that reports complete yields a texture; any other image type
            // gives null.
            var image = advertise.image as RMakenImage;
            return (image != null && image.complete) ? image.texture : null;
        }

        /// <summary>
        /// 残広告データ削除.
        /// </summary>
        public void UnloadAdvertise()
        {
            // Each entry is cleared no matter how many retains it holds.
            foreach (var item in advertises)
            {
                item.Value.clear();
            }
            advertises.Clear();
        }

        /// <summary>
        /// アセットデータを破棄.
        /// </summary>
        public void Clear()
        {
            // Bundles still listed here belong to weapon loads that have not finished.
            foreach (var item in weaponAssets)
            {
                item.Value.Dispose();
            }

            foreach (var item in weaponTextures)
            {
                Unloader.Texture(item.Value);
            }

            Unloader.AtlasData(itemAtlas);
            Unloader.Texture(cutinRily);

            itemAtlas = null;
            cutinRily = null;

            weaponAssets.Clear();
            weaponTextures.Clear();

            foreach (var item in signboards)
            {
                Unloader.Texture(item.Value);
            }
            foreach (var item in backgrounds)
            {
                Unloader.Material(item.Value);
            }
            signboards.Clear();
            backgrounds.Clear();
            // Advertisement entries are dropped here too, after the bundle assets.
            UnloadAdvertise();
        }
    }
}
