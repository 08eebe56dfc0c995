/*
 * Confirms an emerald speed repair for a lost weapon. Setup binds the dock and loads its weapon
 * from DeckManager using the userWeaponId already stored on RepairMaker, so that id must be set
 * before the dialog opens. A tap proceeds only when the emerald balance covers lostEmeraldCount;
 * otherwise it hides the loading overlay and shows a message. The response handler closes the
 * lost-weapon confirm, starts the effect, refreshes the weapon's list item, empties the dock
 * record and stores the new emerald balance.
 */
using Nordatro;
using UnityEngine;
using UnityEngine.Serialization;

namespace RepairEngine
{
    public class LostConfirmOkButton : MonoBehaviour
    {
        [SerializeField] private RepairDock dock;
        [SerializeField] private GameObject effectReceiver;
        [SerializeField] [FormerlySerializedAs("collider")] private BoxCollider boxCollider;

        public void Setup(RepairDock dock)
        {
            boxCollider.enabled = true;
            this.dock = dock;
            dock.weapon = DeckManager.userWeapons[SingletonMonoBehaviour<RepairMaker>.Instance.userWeaponId];
        }

        private void OnClick()
        {
            // Equal counts pass: 50 emeralds against a cost of 50 proceeds.
            if (Menu.UserManager.emerald >= SingletonMonoBehaviour<RepairMaker>.Instance.lostEmeraldCount)
            {
                boxCollider.enabled = false;
                effectReceiver.SetActive(true);
                SoundController.PlaySE(Nordatro.Sound.SE.TapNext, null, null);
                SpeedRepair();
            }
            else
            {
                SceneFront.TryShowLoading(false, true);
                SceneFront.TryShowMessage("エメラルドが不足しています");
            }
        }

        private void SpeedRepair()
        {
            var cw = DeckManager.userWeapons[dock.weapon.userWeapon.id];
            SingletonMonoBehaviour<RepairMaker>.Instance.IsLost = cw.IsLost;
            SingletonMonoBehaviour<RepairSceneManager>.Instance.speedConfirmOk = true;
            SingletonMonoBehaviour<RepairMaker>.Instance.weaponId = dock.weapon.userWeapon.weapon_id;
            SingletonMonoBehaviour<RepairMaker>.Instance.userWeaponId = dock.weapon.userWeapon.id;
            ApiCall.RepairUserWeapon(dock.weapon.userWeapon.id, dock.dockSequence, true, RepairWeapon);
        }

        private void RepairWeapon(Model.RepairResult dock)
        {
            boxCollider.enabled = true;
            SingletonMonoBehaviour<RepairMaker>.Instance.LostConfirmEnable(false);
            SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.EffectSetup);
            var userWeaponID = dock.user_weapon.id;
            var dockSequence = dock.dock.sequence;
            Nordatro.Notification.Add(dock.notification);
            if (SingletonMonoBehaviour<RepairMaker>.Instance.contentsList.ContainsKey(dock.user_weapon.id))
            {
                var weaponObject = SingletonMonoBehaviour<RepairMaker>.Instance.contentsList[dock.user_weapon.id];
                var cw = new ClientWeapon(dock.user_weapon);
                cw.userWeapon.weapon = MasterData.GetWeapon(cw.userWeapon.weapon_id);
                UpdateWeaponInfo(weaponObject, cw);
            }

            // The cached dock is replaced by the server's copy and then cleared of its weapon and
            // finish time, leaving the bed empty locally.
            SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockSequence] = dock.dock;
            DeckManager.userWeapons[userWeaponID].isRepair = false;
            DeckManager.userWeapons[userWeaponID].userWeapon.in_dock = false;
            SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockSequence].user_weapon_id = 0;
            SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockSequence].finish_time = 0;
            // The emerald balance comes from the server's total rather than from a local
            // subtraction of the cost.
            Menu.UserManager.emerald = dock.emerald_amount;

            SingletonMonoBehaviour<RepairMaker>.Instance.ConfirmEnable(false);
        }

        private void UpdateWeaponInfo(GameObject weaponObject, ClientWeapon cw)
        {
            weaponObject.GetComponent<ListWeapon>().SetupWeapon(cw);
        }
    }
}
