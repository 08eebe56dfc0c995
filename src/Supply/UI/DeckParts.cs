/*
 * Shows one deck page: a deck gets the weapon view, while null switches to the out-of-deck
 * summary. The other view is hidden, so only one is visible at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Nordatro.UI;
using Model;

namespace Supply.UI
{
    public class DeckParts : MonoBehaviour
    {
        [SerializeField]
        private EquipWeapon equipWeapon;
        [SerializeField]
        private EquipExcept equipExcept;

        public void Setup(UserDeck deck)
        {
            if (deck != null)
            {
                equipExcept.SetActive(false);
                equipWeapon.SetActive(true);
                equipWeapon.Setup(deck);
            }
            else
            {
                equipWeapon.SetActive(false);
                equipExcept.SetActive(true);
                equipExcept.Setup();
            }
        }
    }
}
