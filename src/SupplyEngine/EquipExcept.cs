/*
 * A checkbox that adds or removes, as one batch, every weapon that needs supply (outside all decks
 * and below full MP) in SupplyMaker's target list. It also adjusts SupplyMaker.nextMp by the
 * weapons' summed mp. Setup shows how many cached weapons need supply and resets the box sprite to
 * empty. OnCheck toggles the box only when at least one weapon needs supply.
 */
using UnityEngine;
using System.Collections.Generic;
using Nordatro;
using System.Linq;

using Global.UI;
using Menu;

namespace SupplyEngine
{
    public class EquipExcept : MonoBehaviour
    {
        [SerializeField]
        private UI2DSprite checkBox;
        [SerializeField]
        private UI2DSprite battery;
        [SerializeField]
        private UILabel weaponCountValue;
        [SerializeField]
        private UI2DSprite filter;
        [SerializeField]
        private UI2DSprite whiteMask;
        [SerializeField]
        private Sprite batteryLess;
        [SerializeField]
        private Sprite batteryFull;
        [SerializeField]
        private Sprite btnChecked;
        [SerializeField]
        private Sprite btnCheckEmpty;

        private bool isCheckd = false;

        private int requireMp;

        public int RequireMp
        {
            get { return this.requireMp; }
            set { this.requireMp = value; }
        }

        public bool IsCheckd
        {
            get { return isCheckd; }
            set { this.isCheckd = value; }
        }

        public void Setup()
        {
            var requireWeaponCount = DeckManager.GetWeaponListSupplyNeeds().Count;
            // Shows the count needing supply over the total cached, for example "4/20".
            weaponCountValue.text = requireWeaponCount + "/" + DeckManager.userWeapons.Count;
            this.battery.sprite2D = requireWeaponCount == 0 ? batteryFull : batteryLess;
            // When nothing needs supply, the battery shows full and the filter overlay is on.
            filter.enabled = requireWeaponCount == 0 ? true : false;
            this.battery.MakePixelPerfect();
            whiteMask.gameObject.SetActive(false);
            this.checkBox.sprite2D = btnCheckEmpty;
        }

        public void OnCheck()
        {
            var requireDictionary = DeckManager.GetWeaponListSupplyNeeds();
            // Sums the mp field of each listed weapon, querying DeckManager a second time. For
            // example, weapons with mp 10 and 15 give 25.
            var needMp = DeckManager.GetWeaponListSupplyNeeds().Values.Sum(n => n.userWeapon.mp);
            // When no weapon needs supply, the click has no effect.
            if (requireDictionary.Count > 0)
            {
                checkBox.sprite2D = this.isCheckd ? btnCheckEmpty : btnChecked;
                whiteMask.gameObject.SetActive(!isCheckd);
                this.checkBox.MakePixelPerfect();

                if (!isCheckd)
                {
                    AddSupplyWeapons(requireDictionary);
                    // Checking subtracts needMp from nextMp and unchecking adds it back. Two
                    // clicks cancel out only if the weapon list has not changed in between.
                    SupplyMaker.nextMp -= needMp;
                    this.isCheckd = true;
                }
                else
                {
                    this.RemoveSupplyWeapons(requireDictionary);
                    SupplyMaker.nextMp += needMp;
                    this.isCheckd = false;

                }
            }
        }

        private void AddSupplyWeapons(Dictionary<int, ClientWeapon> list)
        {
            foreach (var weapon in list.Values)
            {
                // Uses the indexer, so a weapon already in the target list has its cost
                // overwritten instead of raising a duplicate-key error.
                SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList[weapon.userWeapon.id] = weapon.SupplyCost;
            }
        }

        private void RemoveSupplyWeapons(Dictionary<int, ClientWeapon> list)
        {
            foreach (var weapon in list.Values)
            {
                // Removes by id, whatever added the entry.
                SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList.Remove(weapon.userWeapon.id);
            }
        }
    }
}
