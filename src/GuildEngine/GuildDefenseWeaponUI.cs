namespace GuildEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The defence weapon slots of the guild. Each slot knows its position (1 upwards, in the
    /// order of the slots array); a slot with a lent weapon shows its face.
    /// </summary>
    public class GuildDefenseWeaponUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;
        [SerializeField]
        private GameObject defenseWeaponPrefab;
        [SerializeField]
        private Transform[] slots;

        private Dictionary<int, Texture2D> textures = new Dictionary<int, Texture2D>();
        private List<GameObject> partsList = new List<GameObject>();

        /// <summary>
        /// The slot position picked last; the select screen saves the weapon to it.
        /// </summary>
        public int SelectedPosition { get; set; }

        /// <summary>
        /// The user weapon shown in the slot picked last (0 for an empty slot).
        /// </summary>
        public int SelectedUserWreaponId { get; set; }

        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }

        /// <summary>
        /// Builds one part per slot, fills the slots that have a weapon, then calls onFinish.
        /// </summary>
        public IEnumerator CreateDefenseWeapons(Model.GuildLendingUserWeapon[] weapons, Action onFinish)
        {
            DestroyParts();
            foreach (Model.GuildLendingUserWeapon weapon in weapons)
            {
                int weaponId = weapon.user_weapon.weapon_id;
                if (!this.textures.ContainsKey(weaponId))
                {
                    AssetLoad.WeaponParts parts = new AssetLoad.WeaponParts(weaponId);
                    IEnumerator load = parts.LoadBundle();
                    while (load.MoveNext())
                    {
                        yield return null;
                    }
                    this.textures[weaponId] = parts.LoadTexture("stand_s");
                }
            }
            for (int i = 0; i < this.slots.Length; i++)
            {
                int position = i + 1;
                GameObject obj = Instantiate<GameObject>(this.defenseWeaponPrefab);
                obj.transform.SetParent(this.slots[i]);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                DefenseWeaponParts component = obj.GetComponent<DefenseWeaponParts>();
                component.SetupPosition(position);
                foreach (Model.GuildLendingUserWeapon weapon in weapons)
                {
                    if (weapon.position == position)
                    {
                        component.Setup(weapon, this.textures[weapon.user_weapon.weapon_id]);
                    }
                }
                this.partsList.Add(obj);
            }
            onFinish();
        }

        public void DestroyParts()
        {
            foreach (GameObject obj in this.partsList)
            {
                Destroy(obj);
            }
            this.partsList.Clear();
        }

        public void TextureUnload()
        {
            foreach (Texture2D texture in this.textures.Values)
            {
                AssetLoad.Unloader.Texture(texture);
            }
            this.textures.Clear();
        }
    }
}
