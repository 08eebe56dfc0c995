/*
 * Loads weapon and partner stand textures from asset bundles one at a time and caches them by id.
 * Callers enqueue ids with AddLoadWeapon or AddLoadPartner and poll GetWeapon or GetPartner, which
 * return null until the texture is cached. Load must be called repeatedly, once per frame from the
 * chat scene, to step the current loader, and a new load starts only while loading is enabled
 * through LoadEnable. Clear stops the current load, unloads every cached texture and empties the
 * queue.
 */
namespace ChatEngine
{
    using System.Collections.Generic;
    using System.Collections;
    using UnityEngine;
    using AssetLoad;

    public class ChatAsset
    {
        private bool isPartsLoad;
        private PartsLoader partsLoader;
        private Dictionary<int, Texture2D> weaponTextures = new Dictionary<int, Texture2D>();
        private Dictionary<int, Texture2D> partnerTextures = new Dictionary<int, Texture2D>();

        #region queue
        private Queue<AssetQueue> loadQueue = new Queue<AssetQueue>();
        #endregion

        #region load
        /// <summary>
        /// The loader currently in progress, or null when idle.
        /// </summary>
        private IEnumerator loadAsset = null;
        public void Load()
        {
            // Advances the running load by one step and drops it once finished, so the next queued
            // item can be created in the same call; its first step then runs on the next call.
            if (loadAsset != null && !loadAsset.MoveNext())
            {
                loadAsset = null;
            }

            if (loadAsset == null && isPartsLoad && 0 < loadQueue.Count)
            {
                loadAsset = LoadAsset();
            }
        }

        private IEnumerator LoadAsset()
        {
            var queue = loadQueue.Dequeue();

            if (queue.type == AssetQueue.AssetType.Weapon)
            {
                // Ids already cached are skipped. Because items load one after another, a
                // duplicate queued id is caught here after the first copy was added, so Add below
                // never sees the key twice.
                if (weaponTextures.ContainsKey(queue.id)) yield break;

                var parts = new WeaponParts(queue.id);
                // The loader is kept in a field so Clear can dispose a bundle that is still
                // loading.
                partsLoader = parts;

                var load = parts.LoadBundle();
                while (load.MoveNext()) yield return null;

                weaponTextures.Add(queue.id, parts.LoadTexture("stand_m"));
            }
            else if (queue.type == AssetQueue.AssetType.Partner)
            {
                if (partnerTextures.ContainsKey(queue.id)) yield break;

                var parts = new PartnerParts(queue.id);
                partsLoader = parts;

                var load = parts.LoadBundle();
                while (load.MoveNext()) yield return null;

                partnerTextures.Add(queue.id, parts.LoadTexture("stand"));
            }

            // The bundle is disposed once the texture has been taken out of it, while the cached
            // texture is kept.
            if (partsLoader != null)
            {
                partsLoader.Dispose();
                partsLoader = null;
            }
        }
        #endregion

        #region weapon
        public void AddLoadWeapon(int id)
        {
            loadQueue.Enqueue(new AssetQueue(AssetQueue.AssetType.Weapon, id));
        }

        public Texture2D GetWeapon(int id)
        {
            Texture2D texture;
            weaponTextures.TryGetValue(id, out texture);
            return texture;
        }
        #endregion

        #region partner
        public void AddLoadPartner(int id)
        {
            loadQueue.Enqueue(new AssetQueue(AssetQueue.AssetType.Partner, id));
        }

        public Texture2D GetPartner(int id)
        {
            Texture2D texture;
            partnerTextures.TryGetValue(id, out texture);
            return texture;
        }
        #endregion

        /// <summary>
        /// While false, Load keeps stepping a running load but starts no new one, so queued ids
        /// wait.
        /// </summary>
        public void LoadEnable(bool value)
        {
            this.isPartsLoad = value;
        }

        public void Clear()
        {
            loadAsset = null;
            if (partsLoader != null)
            {
                partsLoader.Dispose();
                partsLoader = null;
            }

            // Cached textures are unloaded before the dictionaries are emptied, so textures handed
            // out earlier by GetWeapon or GetPartner are unloaded too.
            foreach (var pair in weaponTextures)
            {
                Unloader.Texture(pair.Value);
            }
            foreach (var pair in partnerTextures)
            {
                Unloader.Texture(pair.Value);
            }

            loadQueue.Clear();
            weaponTextures.Clear();
            partnerTextures.Clear();
        }
    }
}
