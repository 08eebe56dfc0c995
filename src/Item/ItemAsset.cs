/*
 * Holds textures for the item screens: one standing image loaded per id, and face textures in a
 * GirlsTexture cache keyed by weapon id and break state.
 */
using System.Collections;
using UnityEngine;
using Model;
using AssetLoad;
using Nordatro;

namespace Item
{
    public class ItemAsset
    {
        private IMakenTexture girlIcon = null;

        private GirlsTexture girls = new GirlsTexture();


        public IEnumerator LoadGirlIcon(int id)
        {
            // The previous icon is released first, so only one is held at a time.
            this.Clear();

            girlIcon = Asset.WeaponLoader.LoadStandS1(id, false);
            while (!girlIcon.complete)
                yield return null;
        }

        public Sprite GirlIcon()
        {
            // Meant for use after LoadGirlIcon completes; girlIcon is null before the first load
            // and after Clear.
            return girlIcon.sprite;
        }


        public void LoadGirlsFace(UserWeapon userWeapon)
        {
            // GetWeaponM1 reads the same cache with the same weapon id and IsBreak key.
            girls.LoadFaceInfo(userWeapon.weapon_id, userWeapon.IsBreak(), true, false);
        }

        public Texture2D GetWeaponM1(UserWeapon userWeapon)
        {
            return girls.GetFaceInfo(userWeapon.weapon_id, userWeapon.IsBreak()).TryGetTexture();
        }

        /// <summary>
        /// Releases only the standing icon; the face cache is left as it is.
        /// </summary>
        public void Clear()
        {
            if (girlIcon != null)
            {
                girlIcon.Release();
                girlIcon = null;
            }
        }
    }
}
