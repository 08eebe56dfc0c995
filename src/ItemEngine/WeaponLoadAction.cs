/*
 * A NodeCanvas action that loads the weapon list for the selected item and then moves the scene to
 * the WeaponList state. ItemLoad runs as a routine stepped once per update: it fetches user
 * weapons only if the cache is empty, keeps those matching the item's target rarity, preloads
 * faces and builds the list view behind a loading indicator. After it finishes, the action sends
 * WeaponList on each update in which startFlag is set.
 */
using System.Collections;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using ItemEngine;
using Nordatro;
using System.Linq;
using Model;

namespace ItemEngine
{
    [Category ("Item")]
    public class WeaponLoadAction : ActionTask 
    {
        private IEnumerator loadData;

        protected override void OnExecute (){
            loadData = ItemLoad();
        }
        
        protected override void OnUpdate ()
        {
            if (loadData == null) {
                if (SingletonMonoBehaviour<ItemScene>.Instance.startFlag) {
                    SingletonMonoBehaviour<ItemScene>.Instance.SendEvent (ItemScene.SceneSendKey.WeaponList);
                }
            } else {
                if (!loadData.MoveNext()) {
                    loadData = null;
                }
            }
        }

        protected override void OnStop (){
          
        }

        private IEnumerator ItemLoad ()
        {
            SceneFront.TryShowLoading (true, true);
            
            // isApi is captured by the callback; the loop below yields one frame at a time until
            // the callback clears it.
            var isApi = true;
            if (SingletonMonoBehaviour<ItemScene>.Instance.IconUi.WeaponListCache == null) {
                ApiCall.GetUserWeapons (result => {
                    SingletonMonoBehaviour<ItemScene>.Instance.IconUi.WeaponListCache = result;
                    isApi = false;
                });
                while (isApi)
                    yield return null;
            }

            SetRarity (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item, SingletonMonoBehaviour<ItemScene>.Instance.IconUi.WeaponListCache);
            foreach (var weapon in SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.WeaponList) {
                // Starts a face load for each listed weapon, passing whether that user weapon
                // counts as broken.
                Nordatro.Cache.GirlsFace.Load (weapon.userWeapon.weapon_id, UserWeaponExtensions.IsBreak (weapon.userWeapon));
            }

            SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.gameObject.SetActive(true);
            SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.MakeWeapons ();
            
            SceneFront.TryShowLoading (false, true);
        }

        private void SetRarity(Model.Item item, UserWeaponList weaponList)
        {
           // Keeps only user weapons whose master rarity equals the item's target_rarity.
           SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SetClientWeapon (weaponList.user_weapons.Where ((v, i) => Nordatro.MasterData.Weapons [v.weapon_id].rarity == item.target_rarity).ToArray());
        }
    }   
}
