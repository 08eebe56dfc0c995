/*
 * Opens the weapon list for the selected deck slot. It re-sorts the weapons with the current sort
 * and decides whether to offer the remove tile. It then shows the list, sets the header and ends
 * immediately. Back clears the weapon slot.
 */
using Formation.UI;
using Nordatro;
using Model;
using UnityEngine;

namespace Formation.Task
{
    public class ActionWeapon : FormationActionTask
    {
        protected override string info
        {
            get
            {
                return "Weapon";
            }
        }

        protected override void OnExecute()
        {
            base.OnExecute();

            FormationManager.Data.UpdateSortUserWeapon();

            var deckNumber = FormationManager.State.DeckIndex;
            var weaponPosition = FormationManager.State.WeaponPosition;
            // Same rule as for jobs: slot 1 of deck index 0 can never be emptied.
            var isRemove = !(deckNumber == 0 && weaponPosition == 1);

            var uDeck = FormationManager.Data.GetSortUserDeck(deckNumber);
            UserWeapon current = null;
            // A position past the array counts as an empty slot; for example, 3 weapons and
            // position 4 leave current null.
            if(weaponPosition <= uDeck.user_weapons.Length)
            {
                current = uDeck.user_weapons[weaponPosition - 1];
            }
            // Removal also needs an occupied slot; for example, an empty slot 2 on deck 1 gives
            // false.
            isRemove &= current != null; // currentがnullでないとき変更用リストからRemoveが可能

            FormationManager.Front.WeaponList.SetActive(true);
            FormationManager.Front.WeaponList.Setup(isRemove);

            FormationManager.Front.Menu.SetPath("魔剣一覧");

            EndAction();
        }
 
        protected override void OnBack()
        {
            var fsm = FormationManager.State;
            fsm.WeaponPosition = 0;
        }

        protected override void OnUpdate() { }
    }
}
