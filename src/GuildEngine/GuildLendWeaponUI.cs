/*
 * Builds and clears the list of weapons lent to the guild, with one LendingWeaponParts row per
 * weapon under a UIGrid. Textures are cached by weapon_id, so several users lending the same
 * weapon share one bundle load. Rows are tracked by user weapon id so that DestroyWeapon can
 * remove a single row. CreateLendingWeapons must run as a coroutine because it waits for each
 * missing texture before building that row. TextureUnload releases the cache through
 * AssetLoad.Unloader.
 */
namespace GuildEngine
{
    using Nordatro;
    using Model;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class GuildLendWeaponUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;
        [SerializeField]
        private GameObject lendWeaponPrefab;
        [SerializeField]
        private UIGrid parent;
        /// <summary>
        /// Keyed by weapon_id and shared by every row that shows that weapon.
        /// </summary>
        private Dictionary<int, Texture2D> textures = new Dictionary<int, Texture2D>();
        /// <summary>
        /// Keyed by user weapon id; building the same id again overwrites its entry.
        /// </summary>
        private Dictionary<int, GameObject> partsList = new Dictionary<int, GameObject>();

        private void InstantiateWeapon(GuildLendingUserWeapon weapon)
        {
            GameObject obj2 = UnityEngine.Object.Instantiate<GameObject>(this.lendWeaponPrefab);
            obj2.transform.SetParent(this.parent.transform);
            obj2.transform.localPosition = Vector3.zero;
            obj2.transform.localScale = Vector3.one;
            LendingWeaponParts component = obj2.GetComponent<LendingWeaponParts>();
            // The texture for this weapon_id must already be cached, or the indexer throws.
            // CreateLendingWeapons loads it first.
            component.Setup(weapon, this.textures[weapon.user_weapon.weapon_id]);
            this.partsList[weapon.user_weapon.id] = obj2;
        }

        private IEnumerator LoadTexture(int textureId)
        {
            AssetLoad.WeaponParts parts = new AssetLoad.WeaponParts(textureId);
            IEnumerator load = parts.LoadBundle();
            // Advances the bundle load one frame per step, then reads the "stand_s" texture from
            // the loaded bundle.
            while (load.MoveNext())
            {
                yield return null;
            }
            this.textures[textureId] = parts.LoadTexture("stand_s");
        }

        /// <summary>
        /// Loads the texture of each lent weapon not cached yet, builds a row per weapon, then
        /// calls onFinish.
        /// </summary>
        public IEnumerator CreateLendingWeapons(GuildLendingUserWeapon[] weapons, Action onFinish)
        {
            // Old rows are cleared first, and Unity destroys them at the end of the frame.
            this.DestroyWeapons();
            foreach (GuildLendingUserWeapon weapon in weapons)
            {
                if (!this.textures.ContainsKey(weapon.user_weapon.weapon_id))
                {
                    yield return StartCoroutine(this.LoadTexture(weapon.user_weapon.weapon_id));
                }
                this.InstantiateWeapon(weapon);
            }
            // A single reposition flag covers the whole batch, and onFinish runs only after every
            // row exists.
            this.parent.repositionNow = true;
            onFinish();
        }

        public void OnWeaponSelectButton()
        {
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.WeaponList);
        }

        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }

        public void SelectLendWeapon(int weaponId, Action action)
        {
            this.DestroyWeapons();
            action();
        }

        public void TextureUnload()
        {
            foreach (Texture2D textured in this.textures.Values)
            {
                AssetLoad.Unloader.Texture(textured);
            }
            // The cache is emptied after unloading, so the next CreateLendingWeapons reloads every
            // texture.
            this.textures.Clear();
        }

        public void DestroyWeapon(int userWeaponId)
        {
            if (this.partsList.ContainsKey(userWeaponId))
            {
                // Ids with no row are ignored, but the grid is still flagged to reposition.
                UnityEngine.Object.Destroy(this.partsList[userWeaponId]);
            }
            this.parent.repositionNow = true;
        }

        public void DestroyWeapons()
        {
            foreach (Transform transform in this.parent.transform)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
        }
    }
}
