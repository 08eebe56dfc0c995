/*
 * Loads and holds assets for the supply screen: weapon face textures through a texture store and
 * one effect prefab from an effect bundle. LoadSupplyEffect is a coroutine that must be stepped to
 * the end before GetSupplyEffect returns the prefab; until then it returns null. Clear releases
 * the bundle, so a later call loads it again.
 */
using System.Collections;
using AssetLoad;
using Nordatro;
using Model;
using UnityEngine;

namespace Supply
{
    public class SupplyAsset
    {
        private GirlsTexture girls = new GirlsTexture();

        private EffectAnimation supplyAsset = null;
        private GameObject supplyEffect = null;

        //--- Function ---

        public void LoadWeapon(UserWeapon uWeapon)
        {
            this.girls.LoadFaceInfo(uWeapon.weapon_id, uWeapon.IsBreak(), true, false);
        }

        public Texture2D GetWeapon(UserWeapon uWeapon)
        {
            return girls.GetFaceInfo(uWeapon.weapon_id, uWeapon.IsBreak()).TryGetTexture();
        }

        public IEnumerator LoadSupplyEffect()
        {
            // A non-null asset means loading has started or finished, so a second call ends at
            // once.
            if (this.supplyAsset != null) 
                yield break;

            this.supplyAsset = new EffectAnimation(13);
            var loadBundle = this.supplyAsset.LoadBundle();
            while (loadBundle.MoveNext()) yield return null;

            var loadEffect = this.supplyAsset.LoadObjectAsync("effect_m");
            while (loadEffect.MoveNext()) yield return null;
            this.supplyEffect = loadEffect.Current;
        }

        public GameObject GetSupplyEffect()
        {
            return this.supplyEffect;
        }

        public void Clear()
        {
            this.supplyEffect = null;

            if (this.supplyAsset != null)
            {
                this.supplyAsset.Close(null);
                this.supplyAsset = null;
            }
        }
    }
}
