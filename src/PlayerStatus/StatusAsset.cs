/*
 * Holds the status screen's background material and its weapon and job textures; each is loaded by
 * a coroutine and then read by a plain getter. The background is loaded once and kept until Clear.
 * Weapon and job textures are replaced on every load, and the previous one is released, so only
 * one of each is held at a time. A Load coroutine must run to its end before the matching getter
 * returns a finished texture; Clear releases all three.
 */
using System.Collections;
using UnityEngine;
using AssetLoad;

namespace PlayerStatus
{
    /// <summary>
    /// Status Asset Load
    /// </summary>
    public class StatusAsset
    {
        private Material background;
        private IMakenTexture weaponTexture;
        private IMakenTexture jobTexture;

        /// <summary>
        /// Load background
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator LoadBG()
        {
            // A material that is already loaded is reused; it stays until Clear sets it to null.
            if (background != null)
            {
                yield break;
            }
            // The bundle is loaded by stepping its enumerator here, one frame per step, and it is
            // disposed once the material has been taken from it.
            var asset = new BackgroundParts(0);
            var load = asset.LoadBundle();
            while (load.MoveNext())
            {
                yield return null;
            }
            string assetName = "detail_weapon";
            background = asset.LoadYCgACo(assetName);
            asset.Dispose();
        }

        /// <summary>
        /// Get background Material
        /// </summary>
        /// <returns>Material</returns>
        public Material Background()
        {
            return background;
        }

        /// <summary>
        /// Load weaponTexture
        /// </summary>
        /// <returns>IEnumerator</returns>
        /// <param name="id">Weapon.id</param>
        public System.Collections.IEnumerator LoadWeapon(int id)
        {
            // The new request starts before the old texture is released, and the field is swapped
            // at once, so GetWeapon sees the new request even while it is still loading.
            IMakenTexture loadTex = Asset.WeaponLoader.LoadStandLL(id, true);
            if (weaponTexture != null)
            {
                weaponTexture.Release();
            }
            weaponTexture = loadTex;
            while (!weaponTexture.complete)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Get weaponTexture
        /// </summary>
        /// <returns>Texture2D</returns>
        public Texture2D GetWeapon()
        {
            return IMakenTextureExtension.TryGetTexture(weaponTexture);
        }

        /// <summary>
        /// Load jobTexture
        /// </summary>
        /// <returns>IEnumerator</returns>
        /// <param name="id">Job.id</param>
        public System.Collections.IEnumerator LoadJob(int id)
        {
            // Same replace-then-wait steps as LoadWeapon, using the job loader.
            IMakenTexture loadTex = Asset.JobLoader.LoadStandM(id, true);
            if (jobTexture != null)
            {
                jobTexture.Release();
            }
            jobTexture = loadTex;
            while (!jobTexture.complete)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Get jobTexture
        /// </summary>
        /// <returns>Texture2D</returns>
        public Texture2D GetJob()
        {
            return IMakenTextureExtension.TryGetTexture(jobTexture);
        }

        /// <summary>
        /// Clear asset data
        /// </summary>
        public void Clear()
        {
            // Textures are released and then set to null, so a later Clear or Load does not
            // release them a second time.
            if (weaponTexture != null)
            {
                weaponTexture.Release();
                weaponTexture = null;
            }
            if (jobTexture != null)
            {
                jobTexture.Release();
                jobTexture = null;
            }
            Unloader.Material(background);
            background = null;
        }
    }
}
