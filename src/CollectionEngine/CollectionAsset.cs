/*
 * Keeps the loaded weapon icons, job images and warehouse background material for the collection
 * screen. Each Load call starts a load in the girls or souls texture cache, and the matching Get
 * call reads the texture from it. LoadStorageBG is a coroutine that loads the background bundle
 * and material over several frames. Clear unloads the material and releases both caches.
 */
using AssetLoad;
using Nordatro;
using UnityEngine;

namespace CollectionEngine
{
    public class CollectionAsset
    {
        private Material background;

        private GirlsTexture girls = new GirlsTexture();
        private SoulsTexture souls = new SoulsTexture();

        public void LoadWeaponImages(int id)
        {
            girls.LoadIconInfo(id, false, true);
        }

        public Texture2D GetWeaponImage(int id)
        {
            return girls.GetIconInfo(id, false).TryGetTexture();
        }

        public void LoadJobImages(int textureId)
        {
            souls.LoadStandM(textureId, true, false);
        }

        public Texture2D GetJobImage(int textureId)
        {
            return souls.GetStandM(textureId).TryGetTexture();
        }

        public System.Collections.IEnumerator LoadStorageBG()
        {
            // A background already loaded ends the coroutine at once; after Clear it is null, so
            // the next call loads it again.
            if (background != null)
                yield break;

            using (var asset = new BackgroundParts(0))
            {
                var loadAsset = asset.LoadBundle();
                while (loadAsset.MoveNext()) yield return null;

                var loadMat = asset.LoadYCgACoAsync("bg_warehouse");
                while (loadMat.MoveNext()) yield return null;

                background = loadMat.Current;
            }
        }

        public Material StorageBG()
        {
            return background;
        }

        /// <summary>
        /// Clears background after unloading it, so StorageBG returns null until LoadStorageBG runs
        /// again.
        /// </summary>
        public void Clear()
        {
            Unloader.Material(background);
            background = null;
            girls.AllRelease();
            souls.AllRelease();
        }
    }
}
