/*
 * Runs a supply request. It first checks the selected weapons' total cost against the player's MP.
 * It then sends the ids and, while waiting, plays a voice and loads the effect. Finally it applies
 * the result to SupplyData and the UI.
 */
using System.Collections;
using System.Linq;
using Nordatro;
using Nordatro.UI;
using Model;
using UnityEngine;

namespace Supply.Task
{
    public class ActionSupply : SupplyActionTask
    {
        private IEnumerator supply;

        protected override string info
        {
            get { return "Supply"; }
        }

        protected override void OnExecute()
        {
            // Clears the flag set by UIMenu.OnSupplyButton so the request is not triggered again.
            SupplyManager.State.SupplyExecute = false;
            supply = null;

            int mp = SupplyManager.Data.TotalSupplyCost();

            if (Menu.UserManager.Mp < mp)
            {
                // With too little MP, supply stays null, so OnUpdate ends the action on its next
                // call.
                SceneFront.Instance.ShowMpRecoveryConfirm(SupplyEngine.SupplyRecoveryConfirm.PopupType.Standard);
            }
            else
            {
                SceneFront.TryShowLoading(true, true);
                supply = Supply();
            }
        }

        protected override void OnUpdate()
        {
            if (supply != null && !supply.MoveNext()) supply = null;
            if (supply == null) EndAction();
        }

        protected override void OnStop()
        {
        }

        private IEnumerator Supply()
        {
            SupplyResult result = null;
            int[] ids = SupplyManager.Data.GetSupplyIds();
            // The request is sent before the voice and the effect load, so both overlap with the
            // wait for the response.
            ApiCall.SupplyUserWeapon(ids, (res) => { result = res; });

            var weapons = ids.Select(id => SupplyManager.Data.UserWeapons[id]);
            weapons = weapons.Where(weapon => !weapon.IsLost());
            var len = weapons.Count();
            if (0 < len)
            {
                // Random.Range with ints excludes the upper bound: for ids {3, 7} with weapon 7
                // lost, len is 1, so index 0 picks weapon 3.
                var uWeapon = weapons.ElementAt(Random.Range(0, len));
                Nordatro.WeaponVoice.Play(uWeapon.weapon_id, 26);
            }

            var loadEffect = SupplyManager.Asset.LoadSupplyEffect();
            while (loadEffect.MoveNext()) yield return null;

            while (result == null) yield return null;

            SupplyManager.Data.SetSupplyResult(result);
            // Selection is cleared before the refresh, so the menu shows a cost of 0 afterwards.
            SupplyManager.Data.ClearSupply();

            SupplyManager.UI.Deck.Refresh();
            SupplyManager.UI.Menu.Refresh();

            SceneFront.TryShowLoading(false, true);
        }
    }
}
