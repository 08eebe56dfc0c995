/*
 * Holds one party's supply weapons and the party-level values the supply screen reads: total
 * supply cost, whether the party can hunt, and its header and number sprites. TotalCostSetup must
 * run before totalSupplyCost is read, because nothing in this class refreshes the total otherwise.
 * It looks up each weapon again in DeckManager.userWeapons by its user weapon id, so the cost
 * comes from the current client weapon data.
 */
using UnityEngine;
using System.Collections.Generic;
using SupplyEngine;

namespace SupplyEngine
{
    public class PartyObject : MonoBehaviour
    {
        /// <summary>
        /// Sum of SupplyCost over supplyWeaponList as of the last TotalCostSetup call. For example,
        /// costs 12 and 8 give 20; an empty list gives 0.
        /// </summary>
        public int totalSupplyCost;
        public List<SupplyWeapon> supplyWeaponList = new List<SupplyWeapon>();
        public bool canHunt;

        [SerializeField] private UI2DSprite headerSprite;
        [SerializeField] private UI2DSprite partyNumber;
        [SerializeField] private Sprite first;
        [SerializeField] private Sprite other;
        [SerializeField] private Sprite party1;
        [SerializeField] private Sprite party2;
        [SerializeField] private Sprite party3;
        [SerializeField] private Sprite party4;
        [SerializeField] private Sprite party5;
        [SerializeField] private Sprite party6;
        [SerializeField] private Sprite party7;
        [SerializeField] private Sprite party8;
        [SerializeField] private Sprite party9;

        public void TotalCostSetup()
        {
            totalSupplyCost = 0;
            foreach (SupplyWeapon supply in supplyWeaponList)
            {
                ClientWeapon weapon = DeckManager.userWeapons[supply.weapon.userWeapon.id];
                totalSupplyCost += weapon.SupplyCost;
            }
        }

        public void SetupHeader(bool isFirst)
        {
            headerSprite.sprite2D = isFirst ? first : other;
            headerSprite.MakePixelPerfect();
        }

        public void SetupDeckNum(int deckSeq)
        {
            // Only sequences 1 to 9 set a sprite. Any other value leaves the previous number
            // sprite showing.
            switch (deckSeq)
            {
                case 1: partyNumber.sprite2D = party1; break;
                case 2: partyNumber.sprite2D = party2; break;
                case 3: partyNumber.sprite2D = party3; break;
                case 4: partyNumber.sprite2D = party4; break;
                case 5: partyNumber.sprite2D = party5; break;
                case 6: partyNumber.sprite2D = party6; break;
                case 7: partyNumber.sprite2D = party7; break;
                case 8: partyNumber.sprite2D = party8; break;
                case 9: partyNumber.sprite2D = party9; break;
            }
        }
    }
}
