/*
 * NodeCanvas action for repairing one user weapon, with type picking a confirm step or an execute
 * step. Confirm asks the server whether the weapon in the blackboard's UserWeaponId needs repair,
 * loads its chart asset and shows the confirmation popup. OnSubmit then either sends BedIn to the
 * FSM or clears the selection. Execute reads weapon, dock and speed from the blackboard, clears
 * them, calls the repair API, stores the result in HospitalData, then plays the high-speed effect
 * or the dock-entry voice.
 */
using System.Collections;
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Hospital.UI;
using Model;
using UnityEngine;

namespace Hospital.Task
{
    public class ActionRepair : HospitalActionTask
    {
        public enum Type
        {
            Confirm,
            Execute
        }

        public Type type;

        /// <summary>
        /// Stepped once per frame by OnUpdate; null ends the action.
        /// </summary>
        private IEnumerator enumerator;

        protected override string info
        {
            get { return "Repair" + type.ToString(); }
        }

        protected override void OnExecute()
        {
            if (type == Type.Confirm)
            {
                SceneFront.TryShowLoading(true, true);
                enumerator = Confirm();
            }

            if (type == Type.Execute)
            {
                SceneFront.TryShowLoading(true, true);
                enumerator = Execute();
            }
        }

        protected override void OnUpdate()
        {
            if (enumerator != null && !enumerator.MoveNext())
            {
                enumerator = null;
            }

            if (enumerator == null)
            {
                EndAction();
            }
        }
        
        IEnumerator Confirm()
        {
            var id = HospitalManager.State.UserWeaponId;

            RepairConfirmResult result = null;
            ApiCall.RepairConfirmUserWeapon(id, res => result = res);

            while (result == null)
            {
                yield return null;
            }
            
            var uWeapon = HospitalManager.Data.GetUserWeapon(id);
            
            var loadWeapon = HospitalManager.Asset.LoadCarteWeapon(uWeapon);
            while (loadWeapon.MoveNext())
            {
                yield return null;
            }
            
            // When no repair is needed, the selection is cleared and no popup opens.
            if (!result.need_repair)
            {
                HospitalManager.State.UserWeaponId = 0;

                SceneFront.TryShowLoading(false, true);
                yield break;
            }
            
            SceneFront.TryShowLoading(false, true);

            // The action ends once this enumerator returns, so OnSubmit runs later from the popup
            // callback, outside the action.
            HospitalManager.Front.CarteConfirm.Show(uWeapon, result, OnSubmit);
        }

        /// <summary>
        /// Handles the chart popup answer. A lost weapon not already set for high speed needs a
        /// second confirmation whose Yes sets HighSpeed before BedIn. Any No, or a weapon that can
        /// no longer be found, clears UserWeaponId so nothing stays selected.
        /// </summary>
        void OnSubmit(bool yes)
        {
            var id = HospitalManager.State.UserWeaponId;
            var uWeapon = HospitalManager.Data.GetUserWeapon(id);

            if (yes && uWeapon != null)
            {
                if (uWeapon.IsLost() && !HospitalManager.State.HighSpeed)
                {
                    HospitalManager.Front.RepairConfirm.Show(flag =>
                    {
                        if (flag)
                        {
                            HospitalManager.State.HighSpeed = true;
                            HospitalManager.State.SendEvent(EventKey.BedIn);
                        }
                        else
                        {
                            HospitalManager.State.UserWeaponId = 0;
                        }
                    });
                }
                else
                {
                    HospitalManager.State.SendEvent(EventKey.BedIn);
                }
            }
            else
            {
                HospitalManager.State.UserWeaponId = 0;
            }
        }

        IEnumerator Execute()
        {
            var id = HospitalManager.State.UserWeaponId;
            var seq = HospitalManager.State.DockSequence;
            var speed = HospitalManager.State.HighSpeed;

            var uWeapon = HospitalManager.Data.GetUserWeapon(id);
            // Lost state is read before the repair result replaces the weapon, since the effect
            // needs the value from before the repair.
            var isLost = uWeapon.IsLost();
            
            // The blackboard selection is cleared before the request, so later states start empty
            // whatever comes back.
            HospitalManager.State.UserWeaponId = 0;
            HospitalManager.State.DockSequence = 0;
            HospitalManager.State.HighSpeed = false;
            
            Debug.LogFormat("API, {0}, {1}, {2}", id, seq, speed);
            
            RepairResult result = null;
            ApiCall.RepairUserWeapon(id, seq, speed, res => result = res);
            
            while (result == null)
            {
                yield return null;
            }

            // Reassigned to the stored weapon from the response, so the code below uses the
            // repaired data.
            uWeapon = HospitalManager.Data.SetRepairResult(result);
            
            // High-speed repair loads the speed-repair asset, plays the effect and ends without
            // marking the weapon in a dock or setting DryDock.
            if (speed)
            {
                var asset = HospitalManager.Asset;
                
                // 高速ならレインモーションを
                var loadAsset = asset.LoadSpeedRepair(result.user_weapon.weapon_id);
                
                while (loadAsset.MoveNext())
                {
                    yield return null;
                }
                
                SceneFront.TryShowLoading(false, true);

                var isEffect = true;
                var effect = HospitalManager.Front.RepairEffect;

                // The callback clears isEffect, which the loop below waits on.
                effect.Show(uWeapon.weapon_id, isLost, () => isEffect = false);

                while (isEffect)
                {
                    yield return null;
                }

                effect.SetActive(false);

                yield break;
            }
            
            // A normal repair marks the weapon as in a dock locally, plays voice 29 for it, and
            // records the dock in DryDock for the UI.
            uWeapon.in_dock = true;

            // ドライドックに入れられたはキランで。
            var voice = 29;
            Nordatro.WeaponVoice.Play(uWeapon.weapon_id, voice);
            HospitalManager.State.DryDock = result.dock.sequence;
            
            SceneFront.TryShowLoading(false, true);
        }
    }
}
