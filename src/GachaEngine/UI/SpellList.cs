/*
 * Holds the spell history list. Setup(list) stores the serials and preloads one sprite per
 * distinct texture_id for Weapon and Job rewards. It then sizes the reuse scroll to the serial
 * count, so each row's MySpell.UpdateItem can read Serials and fetch sprites through
 * GetWeaponTexture and GetJobTexture. The sprite caches outlive each Setup call until Clear
 * unloads every sprite and empties them.
 */
using System.Collections;
using System.Collections.Generic;
using Nordatro;
using AssetLoad;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GachaEngine.UI
{
    public class SpellList : GachaSwitch
    {
        [SerializeField]
        ReuseScroll reuseScroll;
        [SerializeField]
        RawImage bg;

        /// <summary>
        /// Keyed by the reward's texture_id. Weapon sprites come from a WeaponParts "stand_s"
        /// texture, and job sprites from a PartnerParts "thumbnail".
        /// </summary>
        Dictionary<int, Sprite> weaponTex = new Dictionary<int, Sprite>();
        Dictionary<int, Sprite> jobTex = new Dictionary<int, Sprite>();

        public UsedUserInviteSerial[] Serials { get; private set; }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Setup()
        {
            bg.texture = GachaScene.Asset.SpellParts("bg_invite_log");
        }

        public Sprite GetWeaponTexture(int id)
        {
            // An id that is not cached returns null rather than throwing.
            return weaponTex.ContainsKey(id) ? weaponTex[id] : null;
        }

        public Sprite GetJobTexture(int id)
        {
            return jobTex.ContainsKey(id) ? jobTex[id] : null;
        }

        public IEnumerator Setup(UsedUserInviteSerialList list)
        {
            Serials = list.used_user_invite_serials;
            foreach (var serial in Serials)
            {
                string type = serial.invite_serial.user_invite_serial_reward.type;
                if (type == "Weapon")
                {
                    int id = serial.invite_serial.user_invite_serial_reward.texture_id;
                    // A texture_id that is already cached, from this list or an earlier Setup, is
                    // not loaded again.
                    if (!weaponTex.ContainsKey(id))
                    {
                        using (var asset = new WeaponParts(id))
                        {
                            var load = asset.LoadBundle();
                            while (load.MoveNext()) yield return null;

                            // The async load is stepped frame by frame, and its last Current is
                            // taken as the loaded texture.
                            var async = asset.LoadTextureAsync("stand_s");
                            while (async.MoveNext()) yield return null;

                            weaponTex.Add(id, async.Current.ToSprite());
                        }
                    }

                } 
                else if (type == "Job")
                {
                    int id = serial.invite_serial.user_invite_serial_reward.texture_id;
                    if (jobTex.ContainsKey(id))
                    {
                        continue;
                    }
                    else
                    {
                        using (var asset = new PartnerParts(id))
                        {
                            var load = asset.LoadBundle();
                            while (load.MoveNext()) yield return null;

                            var async = asset.LoadTextureAsync("thumbnail");
                            while (async.MoveNext()) yield return null;

                            jobTex.Add(id, async.Current.ToSprite());
                        }
                    }
                }
            }

            // The scroll is set up only after every sprite is cached, with one row per serial.
            reuseScroll.InitPanel();
            reuseScroll.Setup(Serials.Length);
        }

        public void Clear()
        {
            foreach (var pair in weaponTex)
            {
                Unloader.Sprite(pair.Value);
            }
            foreach (var pair in jobTex)
            {
                Unloader.Sprite(pair.Value);
            }
            weaponTex.Clear();
            jobTex.Clear();

            Serials = null;
        }

    }
}
