/*
 * Confirms a speed repair for the weapon in one repair dock and applies the server's answer
 * locally. Setup must run first, binding the dock and enabling the collider. A tap then disables
 * the collider against repeat taps, shows the effect receiver and sends the repair request.
 * RepairWeapon, the response handler, re-enables the collider. For a non-null result it also posts
 * the notification, starts the effect scene event, refreshes the weapon's list item, empties the
 * dock record and stores the new emerald balance.
 */
using Nordatro;
using UnityEngine;
using UnityEngine.Serialization;

namespace RepairEngine
{
    public class ConfirmOkButton : MonoBehaviour
    {
        [SerializeField] private RepairDock dock;
        [SerializeField] private GameObject effectReceiver;
        [FormerlySerializedAs("collider")] [SerializeField] private BoxCollider boxCollider;

        public void Setup(RepairDock dock)
        {
            boxCollider.enabled = true;
            this.dock = dock;
        }

        private void OnClick()
        {
            boxCollider.enabled = false;
            effectReceiver.SetActive(true);
            SoundController.PlaySE(Nordatro.Sound.SE.TapNext, null, null);
            SpeedRepair();
        }

        private void SpeedRepair()
        {
            // The ids go onto the shared RepairMaker before the request, where
            // LostConfirmOkButton.Setup later reads userWeaponId back.
            SingletonMonoBehaviour<RepairMaker>.Instance.weaponId = dock.weapon.userWeapon.weapon_id;
            SingletonMonoBehaviour<RepairMaker>.Instance.userWeaponId = dock.weapon.userWeapon.id;
            ApiCall.RepairUserWeapon(dock.weapon.userWeapon.id, dock.dockSequence, true, RepairWeapon);
        }

        private void RepairWeapon(Model.RepairResult dock)
        {
            // Re-enabled before the null check, so the button works again even when no result
            // comes back.
            boxCollider.enabled = true;
            if (dock != null)
            {
                Nordatro.Notification.Add(dock.notification);

                SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey
                    .EffectSetup);
                var userWeaponID = dock.user_weapon.id;
                var dockSequence = dock.dock.sequence;

                if (SingletonMonoBehaviour<RepairMaker>.Instance.contentsList.ContainsKey(dock.user_weapon.id))
                {
                    var weaponObject = SingletonMonoBehaviour<RepairMaker>.Instance.contentsList[dock.user_weapon.id];
                    var cw = new ClientWeapon(dock.user_weapon);
                    cw.userWeapon.weapon = MasterData.GetWeapon(cw.userWeapon.weapon_id);
                    UpdateWeaponInfo(weaponObject, cw);
                }

                // The server's dock replaces the cached entry, then its weapon id and finish time
                // are zeroed so the bed reads as empty.
                SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockSequence] = dock.dock;
                DeckManager.userWeapons[userWeaponID].isRepair = false;
                DeckManager.userWeapons[userWeaponID].userWeapon.in_dock = false;
                SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockSequence].user_weapon_id = 0;
                SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockSequence].finish_time = 0;
                Menu.UserManager.emerald = dock.emerald_amount;

                SingletonMonoBehaviour<RepairMaker>.Instance.ConfirmEnable(false);
            }
        }

        private void UpdateWeaponInfo(GameObject weaponObject, ClientWeapon cw)
        {
            weaponObject.GetComponent<ListWeapon>().SetupWeapon(cw);
        }
    }
}
