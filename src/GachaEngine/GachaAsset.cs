/*
 * Caches the textures and sprites the gacha screens draw with, in one dictionary per kind keyed by
 * id or asset name. Each Load coroutine opens a bundle, yields every frame until its enumerators
 * finish, copies the results into the cache, then detaches or disposes the bundle. The matching
 * getters return null for anything not yet loaded, and Clear unloads every cached asset before
 * emptying the caches.
 */
using System.Collections.Generic;
using UnityEngine;
using AssetLoad;
using Nordatro;

namespace GachaEngine
{
    public class GachaAsset
    {
        // menu
        private AtlasData menuAtlas;
        private Dictionary<int, Texture2D> specialButton = new Dictionary<int, Texture2D>();
        private Dictionary<int, Texture2D> specialRetryButton = new Dictionary<int, Texture2D>();

        // spell
        private Dictionary<string, Texture2D> spellParts = new Dictionary<string, Texture2D>();

        // slot
        private Dictionary<string, Texture2D> slotParts = new Dictionary<string, Texture2D>();
        private Dictionary<string, Sprite> slotIcons = new Dictionary<string, Sprite>();

        // materia
        private Dictionary<int, Sprite> materiaIcons = new Dictionary<int, Sprite>();

        public GachaAsset()
        {

        }

        public System.Collections.IEnumerator LoadGachaMenu()
        {
            var asset = new AssetLoad.GachaMenu();

            var loadBundle = asset.LoadBundle();
            while(loadBundle.MoveNext()) { yield return null; }

            var loadAsset = asset.LoadMenuAtlasAsync();
            while(loadAsset.MoveNext()) { yield return null; }
            menuAtlas = loadAsset.Current;

            // The coroutine ends only after the detach callback fires.
            var detached = false;
            asset.Detach(()=>detached = true);
            while(!detached) { yield return null; }
        }

        public Sprite GachaMenu(string name)
        {
            // Returns null until LoadGachaMenu has stored the atlas.
            return menuAtlas != null ? menuAtlas.FindSprite(name) : null;
        }

        public System.Collections.IEnumerator LoadSpecialButton(params int[] ids)
        {
            // The bundle is opened lazily for the first uncached id and shared by the rest of the
            // loop. Example: for ids {3, 5} with 5 already cached, one bundle is opened for 3 and
            // 5 is skipped; if every id is cached, no bundle is opened.
            AssetLoad.GachaMenu asset = null;
            foreach(var id in ids)
            {
                if(specialButton.ContainsKey(id))
                {
                    continue;
                }
                if(asset == null)
                {
                    asset = new AssetLoad.GachaMenu();
                    var loadBundle = asset.LoadBundle();
                    while(loadBundle.MoveNext()) { yield return null; }
                }

                // The texture name is built from the id, so id 3 reads "btn_gacha_special_3". A
                // missing texture leaves the id uncached, so a later call tries it again.
                var tex = asset.LoadTexture("btn_gacha_special_" + id);
                if(tex != null)
                {
                    specialButton[id] = tex;
                }
            }
            // Disposed only if some id caused the bundle to be opened.
            if(asset != null)
            {
                asset.Dispose();
            }
        }

        public Texture2D SpecialButton(int id)
        {
            return specialButton.ContainsKey(id) ? specialButton[id] : null;
        }

        public System.Collections.IEnumerator LoadSpecialRetryButton(int id)
        {
            // A cached id returns without opening a bundle; otherwise each call opens its own
            // bundle for one id.
            if(specialRetryButton.ContainsKey(id))
            {
                yield break;
            }
            var asset = new AssetLoad.GachaMenu();
            var loadBundle = asset.LoadBundle();
            while(loadBundle.MoveNext()) { yield return null; }

            // Id 3 reads "btn_gacha_special_retry_3". A null texture is not cached, so the next
            // call retries.
            var tex = asset.LoadTexture("btn_gacha_special_retry_" + id);
            if(tex != null)
            {
                specialRetryButton[id] = tex;
            }
            asset.Dispose();
        }

        public Texture2D SpecialRetryButton(int id)
        {
            return specialRetryButton.ContainsKey(id) ? specialRetryButton[id] : null;
        }

        /// <summary>
        /// There is no early exit here, so each call reloads the bundle and overwrites entries by
        /// name.
        /// </summary>
        public System.Collections.IEnumerator LoadSpellParts()
        {
            var asset = new AssetLoad.SpellParts();

            var loadBundle = asset.LoadBundle();
            while(loadBundle.MoveNext()) { yield return null; }

            // Every Texture2D in the bundle is loaded and keyed by its asset name; a later texture
            // with the same name overwrites an earlier one.
            var loadAsset = asset.LoadAllAssetAsync<Texture2D>();
            while(loadAsset.MoveNext()) { yield return null; }

            foreach(var texture in loadAsset.Current)
            {
                spellParts[texture.name] = texture;
            }

            var detached = false;
            asset.Detach(()=>detached = true);
            while(!detached) { yield return null; }
        }

        public Texture2D SpellParts(string name)
        {
            return spellParts.ContainsKey(name) ? spellParts[name] : null;
        }

        /// <summary>
        /// Loads the slot banner and button textures (for the slot slide of the draw menu).
        /// </summary>
        public System.Collections.IEnumerator LoadSlotParts()
        {
            // Any cached entry counts as loaded, so the bundle is read at most once until Clear
            // empties the cache.
            if(0 < slotParts.Count) { yield break; }
            var asset = new AssetLoad.SlotParts();

            var loadBundle = asset.LoadBundle();
            while(loadBundle.MoveNext()) { yield return null; }

            var loadAsset = asset.LoadAllAssetAsync<Texture2D>();
            while(loadAsset.MoveNext()) { yield return null; }

            foreach(var texture in loadAsset.Current)
            {
                slotParts[texture.name] = texture;
            }

            var detached = false;
            asset.Detach(()=>detached = true);
            while(!detached) { yield return null; }
        }

        public Texture2D SlotParts(string name)
        {
            return slotParts.ContainsKey(name) ? slotParts[name] : null;
        }

        /// <summary>
        /// Loads the slot machine icons ("slot_" + id, and "slot_" + id + "_l" for the list).
        /// </summary>
        public System.Collections.IEnumerator LoadSlotIcon()
        {
            // Opens the SlotParts bundle again to pull its sprites, separately from the textures
            // LoadSlotParts reads. The cache is filled once until Clear.
            if(0 < slotIcons.Count) { yield break; }
            var asset = new AssetLoad.SlotParts();

            var loadBundle = asset.LoadBundle();
            while(loadBundle.MoveNext()) { yield return null; }

            var loadAsset = asset.LoadAllAssetAsync<Sprite>();
            while(loadAsset.MoveNext()) { yield return null; }

            foreach(var sprite in loadAsset.Current)
            {
                slotIcons[sprite.name] = sprite;
            }

            var detached = false;
            asset.Detach(()=>detached = true);
            while(!detached) { yield return null; }
        }

        public Sprite SlotIcon(string name)
        {
            return slotIcons.ContainsKey(name) ? slotIcons[name] : null;
        }

        /// <summary>
        /// Loads the icon of one material; an id already loaded is skipped.
        /// </summary>
        public System.Collections.IEnumerator LoadMateriaIcon(int id)
        {
            // The using block disposes this id's bundle once its sprite has been stored.
            if(materiaIcons.ContainsKey(id)) { yield break; }
            using(var asset = new AssetLoad.MateriaIconParts(id))
            {
                var loadBundle = asset.LoadBundle();
                while(loadBundle.MoveNext()) { yield return null; }

                // Loads only the sprite named by MateriaIconParts.Icon from the id's own bundle.
                var loadAsset = asset.LoadAssetAsync<Sprite>(AssetLoad.MateriaIconParts.Icon);
                while(loadAsset.MoveNext()) { yield return null; }
                materiaIcons[id] = loadAsset.Current;
            }
        }

        public Sprite MateriaIcon(int id)
        {
            return materiaIcons.ContainsKey(id) ? materiaIcons[id] : null;
        }

        public void Clear()
        {
            AssetLoad.Unloader.AtlasData(menuAtlas);
            menuAtlas = null;
            
            foreach(var item in specialButton)
            {
                AssetLoad.Unloader.Texture(item.Value);
            }
            foreach(var item in specialRetryButton)
            {
                AssetLoad.Unloader.Texture(item.Value);
            }
            foreach(var item in spellParts)
            {
                AssetLoad.Unloader.Texture(item.Value);
            }
            foreach(var item in slotParts)
            {
                AssetLoad.Unloader.Texture(item.Value);
            }
            foreach(var item in slotIcons)
            {
                AssetLoad.Unloader.Sprite(item.Value);
            }
            foreach(var item in materiaIcons)
            {
                AssetLoad.Unloader.Sprite(item.Value);
            }
            // The caches are emptied only after every entry above has been unloaded, because
            // clearing first would lose the references needed to unload them. Afterwards the
            // loaders fetch everything again on their next call.
            specialButton.Clear();
            specialRetryButton.Clear();
            spellParts.Clear();
            slotParts.Clear();
            slotIcons.Clear();
            materiaIcons.Clear();
        }
    }
}
