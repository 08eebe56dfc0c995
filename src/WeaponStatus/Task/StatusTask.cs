/*
 * Defines the NodeCanvas action tasks that the weapon status state machine runs. Each task picks
 * its work from a serialized Type. The longer ones build an IEnumerator in OnExecute and step it
 * once per OnUpdate, then call EndAction when it runs out, so API waits, asset loads and
 * animations can span frames. Shared state goes through StatusManager: Data holds the user's
 * weapons and materials, State holds the blackboard ids that pick the target, UI holds the panels
 * and dialogs, and Asset does the loading. ActionMateria hides the loading overlay in OnStop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Nordatro;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using UnityEngine;
using ParadoxNotion.Design;
using Model;
using DG.Tweening;

namespace WeaponStatus.Task
{
    public class ActionAsset : CustomAcrionTask
    {
        protected override string info { get { return "AssetLoad"; } }

        /// <summary>
        /// This runs on every update and never calls EndAction, so it keeps updating the material
        /// icon loads until the graph leaves this task.
        /// </summary>
        protected override void OnUpdate()
        {
            StatusManager.Asset.UpdateLoadMateriaIcon();
        }
    }

    public class ActionMateria : CustomAcrionTask
    {
        public enum Type
        {
            Slot, Close, Load, Show, Lock, Equip, Remove
        }
        public Type type;
        protected override string info { get { return "Materia" + type; } }

        private IEnumerator enumerator;
        /// <summary>
        /// Slot, Close and Show do their work at once and set no enumerator, so the first update
        /// ends the task. Load and Lock put up the loading overlay before their enumerators start.
        /// </summary>
        protected override void OnExecute()
        {
            if (type == Type.Slot) SlotMateria();
            if (type == Type.Close) CloseMateria();
            if (type == Type.Load)
            {
                SceneFront.TryShowLoading(true, true);
                enumerator = LoadMateria();
            }
            if (type == Type.Show) ShowMateria();
            if (type == Type.Lock)
            {
                SceneFront.TryShowLoading(true, true);
                enumerator = LockMateria();
            }
            if (type == Type.Equip)
            {
                enumerator = EquipSlot();
            }
            if (type == Type.Remove)
            {
                enumerator = RemoveSlot();
            }
        }
        protected override void OnUpdate()
        {
            // The enumerator is stepped once per update. When it runs out, or when none was set,
            // the action ends in that same update.
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }
            if (enumerator == null)
            {
                EndAction();
            }
        }
        protected override void OnStop()
        {
            // Every type that can wait on the API hides the overlay here, whether or not it was
            // shown and whether the action finished or was interrupted.
            if (type == Type.Load || type == Type.Lock || type == Type.Equip || type == Type.Remove)
            {
                SceneFront.TryShowLoading(false, true);
            }
        }

        private void SlotMateria()
        {
            StatusManager.UI.MateriaList.SetActive(false);
            StatusManager.UI.MateriaSlot.Show();
        }
        private void CloseMateria()
        {
            var weapon = StatusManager.Data.UserWeapon;
            StatusManager.UI.Parameter.Data.SetUserMateria(weapon);
        }
        private IEnumerator LoadMateria()
        {
            // The material and weapon lists are fetched only when they are not loaded yet. Each
            // wait polls until the callback assigns the response, so the task keeps running until
            // a non-null list arrives.
            if (!StatusManager.Data.UserMaterialLoaded)
            {
                // マテリアをAPIで取得
                UserMaterialList loadList = null;
                ApiCall.GetUserMaterials(res => loadList = res);
                while (loadList == null)
                {
                    yield return null;
                }

                // 取得できたマテリアをStatusDataに渡す
                StatusManager.Data.SetMateriaList(loadList);
            }
            if (!StatusManager.Data.UserWeaponLoaded)
            {
                UserWeaponList weaponList = null;
                ApiCall.GetUserWeapons(res => weaponList = res);
                while (weaponList == null)
                {
                    yield return null;
                }

                StatusManager.Data.SetUserWeapon(weaponList);
            }

            // マテリアのアセット読み込み
            var load = StatusManager.Asset.LoadMateriaAsset();
            // The asset loader is another enumerator stepped here, so its frames are added to this
            // task's frames.
            while (load.MoveNext())
            {
                yield return null;
            }

            // マテリア表示
            StatusManager.UI.MateriaList.SetActive(true);
            StatusManager.UI.MateriaList.Setup();
        }
        private void ShowMateria()
        {
            StatusManager.UI.MateriaList.SetActive(true);
            StatusManager.UI.MateriaList.Refresh();
        }

        private IEnumerator LockMateria()
        {
            // The id to toggle comes from the blackboard. An unknown id only clears it, and the
            // action ends.
            int id = StatusManager.State.LockUserMaterialId;
            var uMateria = StatusManager.Data.GetUserMaterial(id);
            if (uMateria == null)
            {
                LockClose();
                yield break;
            }
            // The new flag is the opposite of the current one, e.g. protect false sends true. The
            // local copy changes only after the API callback fires, and the message is chosen by
            // the new flag.
            bool set = !uMateria.protect;

            bool isApi = true;
            ApiCall.ProtectMaterial(id, set, _ => { isApi = false; });
            while (isApi)
            {
                yield return null;
            }

            // データを編集
            StatusManager.Data.EditMateriaData(id, um => um.protect = set);

            string message = (!set) ? "「{0}」の\n保護をやめました！" : "「{0}」を\n保護しました！";
            message = string.Format(message, uMateria.Material().name);
            // LockClose runs when the popup closes and clears the id; the action itself ends as
            // soon as the popup is shown.
            StatusManager.UI.PopupMessage.Show("記憶結晶保護", message, LockClose);
        }

        private void LockClose()
        {
            StatusManager.State.LockUserMaterialId = 0;
        }

        private IEnumerator EquipSlot()
        {
            var uWeapon = StatusManager.Data.UserWeapon;
            int umId = StatusManager.State.UserMaterialId;
            var uMateria = StatusManager.Data.GetUserMaterial(umId);
            // Both the current weapon and the chosen material must exist; otherwise the selection
            // is cleared and the action ends.
            if (uWeapon == null || uMateria == null)
            {
                StatusManager.State.UserMaterialId = 0;
                yield break;
            }

            string message = string.Empty;

            // 装備中のメッセージをセットする
            var eqUserWeapon = StatusManager.Data.GetEquipUserWeapon(umId);
            // If some weapon already has this material equipped, its name is put in front of the
            // question.
            if (eqUserWeapon != null)
            {
                var eqWeapon = eqUserWeapon.TryGetWeapon();
                message += eqWeapon.name + "が\n装備中の\n";
            }

            var materia = uMateria.Material();
            message += "「" + materia.name + "」を\n装備しますか？";

            // 表示して選択を待つ
            int submit = -1;
            StatusManager.UI.EquipMessage.Show(materia, "記憶結晶装備変更", message, yes => submit = (yes) ? 1 : 0);
            // submit stays -1 until the dialog answers and is polled every frame; yes sets it to 1
            // and no sets it to 0.
            while (submit == -1)
            {
                yield return null;
            }

            // 選択結果
            if (0 < submit)
            {
                // The overlay is shown only after a confirm, right before the request; OnStop
                // hides it.
                SceneFront.TryShowLoading(true, true);
                bool isAPi = true;

                ApiCall.EquipMaterial(uWeapon.id, uMateria.id, _ => isAPi = false);
                while (isAPi)
                {
                    yield return null;
                }

                // 編集
                StatusManager.Data.EquipMaterial(uWeapon.weapon_id, uMateria.id);
                StatusManager.State.SlotNumber = 0;
                StatusManager.State.UserMaterialId = 0;
            }
            else
            {
                StatusManager.State.UserMaterialId = 0;
            }
        }

        private IEnumerator RemoveSlot()
        {
            var uWeapon = StatusManager.Data.UserWeapon;
            UserMaterial uMateria = null;
            if (uWeapon != null)
            {
                int number = StatusManager.State.SlotRemove;
                // SlotRemove holds a 1-based slot number, so slot 1 reads index 0 of the weapon's
                // materials.
                uMateria = uWeapon.user_materials.TryFindIndex(number - 1);
            }
            // With no weapon, or nothing found in that slot, the key is cleared and the action
            // ends.
            if (uMateria == null)
            {
                StatusManager.State.SlotRemove = 0;
                yield break;
            }

            Weapon weapon = uWeapon.TryGetWeapon();
            Model.Material materia = uMateria.Material();

            string message = "{0}が\n装備中の\n「{1}」を\n外しますか？";
            message = string.Format(message, weapon.name, materia.name);

            // 表示して選択を待つ
            int submit = -1;
            StatusManager.UI.EquipMessage.Show(materia, "記憶結晶装備変更", message, yes => submit = (yes) ? 1 : 0);
            while (submit == -1)
            {
                yield return null;
            }

            // 選択結果
            if (0 < submit)
            {
                SceneFront.TryShowLoading(true, true);
                bool isApi = true;

                ApiCall.RemoveMaterial(uWeapon.id, uMateria.id, _ => isApi = false);
                while (isApi)
                {
                    yield return null;
                }

                // 編集
                StatusManager.Data.RemoveMaterial(uWeapon.weapon_id, uMateria.id);
            }
            // Cleared whether the removal was confirmed or declined.
            StatusManager.State.SlotRemove = 0;
        }
    }

    public class ActionMotion : CustomAcrionTask
    {
        public enum Type { Setup, Play, Close }
        public Type type;
        protected override string info { get { return "Motion" + type; } }

        private IEnumerator enumerator;
        protected override void OnExecute()
        {
            if (type == Type.Setup) enumerator = SetupAction();
            if (type == Type.Close) enumerator = CloseAction();
            if (type == Type.Play) enumerator = PlayAction();
            // The enumerator is stepped once here, so each routine's first step runs in the frame
            // the task starts; for Setup, this raises the loading overlay at once.
            enumerator.MoveNext();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }
            if (enumerator == null)
            {
                EndAction();
            }
        }

        /// <summary>
        /// Loads the current weapon's attack motion with the overlay up, then hides the overlay
        /// itself before building the motion panel.
        /// </summary>
        private IEnumerator SetupAction()
        {
            SceneFront.TryShowLoading(true, true);

            var weapon = StatusManager.Data.CurrentWeapon;
            var assetLoad = StatusManager.Asset.LoadMotion(weapon.attack_motion_id, weapon.id);
            while (assetLoad.MoveNext()) yield return null;

            SceneFront.TryShowLoading(false, true);

            StatusManager.UI.Motion.SetActive(true);
            StatusManager.UI.Motion.Make(weapon);
        }

        private IEnumerator PlayAction()
        {
            // Waits until the frame tween stops playing, then steps the motion playback until it
            // ends.
            var flame = StatusManager.UI.Motion.ShowFlame();
            while (flame.IsPlaying()) yield return null;

            var motoin = StatusManager.UI.Motion.Play();
            while (motoin.MoveNext()) yield return null;
        }

        /// <summary>
        /// Reverses Setup: it hides the frame, unloads the motion assets, and then deactivates the
        /// panel.
        /// </summary>
        private IEnumerator CloseAction()
        {
            var flame = StatusManager.UI.Motion.HideFlame();
            while (flame.IsPlaying()) yield return null;

            var unload = StatusManager.Asset.UnloadMotion();
            while (unload.MoveNext()) yield return null;

            StatusManager.UI.Motion.SetActive(false);
        }
    }

    public class ActionVoice : CustomAcrionTask
    {
        public enum Type { Setup, Show, Close }
        public Type type;
        protected override string info { get { return "Voice" + type; } }

        private IEnumerator enumerator;
        /// <summary>
        /// Only Setup and Close get an enumerator. Both routines call EndAction themselves, and
        /// OnUpdate only steps them.
        /// </summary>
        protected override void OnExecute()
        {
            if (type == Type.Setup) enumerator = SetupAction();
            if (type == Type.Close) enumerator = CloseAction();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }
        }

        private IEnumerator SetupAction()
        {
            var data = StatusManager.Data;
            var weapon = data.CurrentWeapon;
            var voices = data.GetVoices(weapon.id);

            // Voices are fetched from the API only when none are cached for this weapon; they are
            // read back from the data store after it is filled.
            if (voices == null)
            {
                UserWeaponVoice voiceData = null;
                ApiCall.GetUserWeaponVoice(data.UserWeapon.id, d => voiceData = d);
                while (voiceData == null)
                    yield return null;

                data.SetUserWeaponVoice(voiceData);
                voices = data.GetVoices(weapon.id);
            }

            StatusManager.UI.SetVoice(true);
            StatusManager.UI.Voice.SetActive(true);
            StatusManager.UI.Voice.Setup(voices.Length);
            StatusManager.UI.Picture.Scroll.CenterPictureParts.VoiceScale();

            var animator = StatusManager.UI.UIAnimator;
            // Waits at least one frame, then until the animator's base layer is in the Voice state
            // past one full cycle (normalizedTime above 1), before hiding the menu and parameter
            // panels.
            while (true)
            {
                yield return null;
                var info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("Voice") && 1 < info.normalizedTime)
                    break;
            }

            StatusManager.UI.Menu.SetActive(false);
            StatusManager.UI.Parameter.SetActive(false);

            EndAction();
        }

        private IEnumerator CloseAction()
        {
            var data = StatusManager.Data;
            var weapon = data.CurrentWeapon;
            // isApi starts false, so the later wait is skipped when there is no current weapon or
            // no voice was played.
            bool isApi = false;
            if (weapon != null)
            {
                Nordatro.WeaponVoice.Stop(weapon.id, -1, 0.5f);

                // The play counts are reported in one request, and only if a voice was played.
                if (data.IsVoicePlay)
                {
                    isApi = true;
                    ApiCall.PlayWeaponVoice(weapon.id, data.GetVoicePlayCount(), _ => { isApi = false; });
                }
            }

            StatusManager.UI.Picture.Scroll.CenterPictureParts.Reset();
            StatusManager.UI.Menu.SetActive(true);
            StatusManager.UI.Parameter.SetActive(true);
            StatusManager.UI.SetVoice(false);
            var animator = StatusManager.UI.UIAnimator;
            while (true)
            {
                yield return null;
                var info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("Show") && 1 < info.normalizedTime)
                    break;
            }

            // The counts are cleared only after the Show animation has passed one cycle and the
            // report request has returned.
            while (isApi)
            {
                yield return null;
            }
            data.VoicePlayCountsClear();

            StatusManager.UI.SetVoice(false);
            StatusManager.UI.Voice.SetActive(false);

            EndAction();
        }
    }
}
