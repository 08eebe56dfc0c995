/*
 * Fills one row of the reusable grid scroll with several materia icons, taking its slice of the
 * sorted id list for the current list type. UpdateItem sets up each icon part, wires its click and
 * long-press callbacks, and gives it either the selection handler or a handler that only plays the
 * locked sound, depending on protection and equipment. Icon sprites may not be loaded yet, so
 * UpdateItem records the shown material ids and a finished flag, and Update retries SetIcon each
 * frame with a fade until every icon has its sprite. Clicks in Grind and Slave lists edit the
 * shared SelectUserMateriaIds list and refresh the scroll, which runs UpdateItem and
 * MateriaSelected again to renumber the selection badges.
 */
namespace Materia.UI
{
    using System;
    using UnityEngine;

    /// <summary>
    /// マテリアグリッド一覧アイテム.
    /// </summary>
    public class MateriaGridItem : MonoBehaviour, Nordatro.IReuseItem
    {
        #region Field
        [SerializeField]
        private Nordatro.ReuseScroll reuseScroll;

        [SerializeField]
        private MateriaGridParts[] icons;

        /// <summary>
        /// Material id shown in each icon slot, parallel to icons; 0 marks an empty slot that
        /// Update skips.
        /// </summary>
        private int[] iconIds;

        /// <summary>
        /// True once every filled slot has its sprite; Update stops polling while this is set.
        /// </summary>
        private bool finished;

        /// <summary>
        /// Serialized default; MateriaList sets it for each row through SetListType.
        /// </summary>
        [SerializeField] private MateriaListType listType;
        #endregion

        #region Property
        public int IconCount
        {
            get
            {
                return icons.Length;
            }
        }
        #endregion

        /// <summary>
        /// リストタイプのセット処理.
        /// </summary>
        public void SetListType(MateriaListType type)
        {
            listType = type;
        }

        /// <summary>
        /// 一覧アイテムの更新処理.
        /// </summary>
        public void UpdateItem(int count)
        {
            // The row covers ids bgn through end inclusive; with 4 icons and count 2 that is ids 8
            // to 11.
            int bgn = count * icons.Length;
            int end = ((count + 1) * icons.Length) - 1;

            int[] uIds = MateriaManager.Data.GetSortMateriaIds(listType);
            // Clamps end to the last id; with 10 ids the row above ends at 9, so slots 2 and 3 are
            // hidden.
            end = Mathf.Min(end, uIds.Length - 1);

            // Allocated once and reused on later calls, since the icon count of the row does not
            // change.
            if (iconIds == null)
            {
                iconIds = new int[icons.Length];
            }

            // Starts true and is ANDed with each SetIcon result, so one missing sprite keeps
            // Update polling.
            finished = true;

            for (int i = 0; i < icons.Length; i++)
            {
                // Slots past the clamped end are hidden and zeroed so Update does not try to load
                // icons into them.
                if (bgn + i > end)
                {
                    icons[i].SetActive(false);
                    iconIds[i] = 0;
                    continue;
                }

                int uiId = uIds[bgn + i];
                Model.UserMaterial uMateria = MateriaManager.Data.GetUserMaterial(uiId);
                Model.Material m = uMateria.Material();
                Model.UserWeapon equip = MateriaManager.Data.GetEquipUserWeapon(uMateria.id);
                var label = MateriaManager.Asset.GetEffectLabel(m.parameter);

                icons[i].SetActive(true);
                icons[i].Setup(uMateria, label);
                // Lets drags that start on the icon scroll the owning scroll view.
                icons[i].SetScrollView(reuseScroll.ScrollView);
                icons[i].EnableEquip(equip != null);
                icons[i].EnableClick(true);
                icons[i].onLongPress = LongAction;
                iconIds[i] = uMateria.material_id;

                bool isShadow = false;
                // In Grind and Slave lists, protected or equipped materia are shaded; in Master
                // and Unknown lists, only materia equipped on a weapon that is hunting are. Other
                // list types are never shaded.
                if (listType == MateriaListType.Grind || listType == MateriaListType.Slave)
                {
                    isShadow = uMateria.protect;
                    isShadow |= equip != null;
                }
                else if (listType == MateriaListType.Master || listType == MateriaListType.Unknown)
                {
                    isShadow = equip != null && equip.hunting;
                }

                // Shaded icons get a click handler that only plays a sound, so they cannot enter
                // the selection.
                if (isShadow)
                {
                    icons[i].onClick = LockedAction;
                }
                else
                {
                    icons[i].onClick = ClickAction;
                }

                icons[i].EnableShadow(isShadow);

                // Queues the icon load, then tries the sprite once without a fade; if it is not
                // ready, Update retries with a fade.
                MateriaManager.Asset.LoadMateriaIconEnqueue(uMateria.material_id);
                finished &= icons[i].SetIcon(MateriaManager.Asset.GetMateriaIcon(uMateria.material_id), false);
            }

            // Runs after the loop so the badges match the current selection, including right after
            // a toggle refreshed the scroll.
            MateriaSelected();
        }

        private void MateriaSelected()
        {
            var list = MateriaManager.Data.SelectUserMateriaIds;

            foreach (var icon in icons)
            {
                // The badge number is the 1-based position in the selection list, e.g. the third
                // chosen materia shows 3; icons not in the list clear their glow and badge.
                int index = list.FindDataIndex(i => i == icon.UserMaterialId);
                if (0 <= index)
                {
                    icon.Select(true, index + 1);
                }
                else
                {
                    icon.Select(false);
                }
            }
        }

        private void Update()
        {
            // Nothing to do before the first UpdateItem or once all sprites are in.
            if (finished || iconIds == null)
            {
                return;
            }

            finished = true;

            for (int i = 0; i < iconIds.Length; i++)
            {
                if (iconIds[i] != 0)
                {
                    // SetIcon returns true at once for icons already shown, so only the pending
                    // ones fade in.
                    finished &= icons[i].SetIcon(MateriaManager.Asset.GetMateriaIcon(iconIds[i]), true);
                }
            }
        }

        /// <summary>
        /// 表示ラベルの切り替え処理.
        /// </summary>
        public void ShowLabel(GridViewLabel label)
        {
            for (int i = 0; i < icons.Length; i++)
            {
                icons[i].ShowLabel(label);
            }
        }

        /// <summary>
        /// クリックアクション.
        /// </summary>
        private void ClickAction(int id)
        {
            Model.UserMaterial uMateria = MateriaManager.Data.GetUserMaterial(id);
            if (uMateria == null)
            {
                return;
            }

            // Grind and Slave lists toggle the materia in the shared selection; other list types
            // hand it to MateriaManager.State as the chosen materia.
            if (listType == MateriaListType.Grind || listType == MateriaListType.Slave)
            {
                // A protected materia only plays the locked sound.
                if (uMateria.protect)
                {
                    Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen);
                }
                else
                {
                    var list = MateriaManager.Data.SelectUserMateriaIds;

                    int index = list.FindDataIndex(i => i == id);
                    if (index == -1)
                    {
                        var f = MateriaManager.UI.MateriaFusion;
                        // The selection holds at most 10 ids; in a Slave list nothing is added
                        // while MateriaFusion reports HighestKarat.
                        if (10 <= list.Count)
                        {
                            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen);
                        }
                        else if (listType == MateriaListType.Slave && f.HighestKarat)
                        {
                            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen);
                        }
                        else
                        {
                            list.Add(id);
                            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
                        }
                    }
                    else
                    {
                        // Tapping an already selected materia removes it, which shifts the badge
                        // numbers of those after it.
                        list.RemoveAt(index);
                        Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapBack);
                    }

                    // Redraws the visible rows so every icon's badge reflects the new order.
                    reuseScroll.Refresh();
                }
            }
            else
            {
                // Takes effect only while no materia is chosen yet (0 means none), so further taps
                // are ignored until the state is cleared.
                if (MateriaManager.State.UserMaterialId == 0)
                {
                    Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
                    MateriaManager.State.UserMaterialId = uMateria.id;
                }
            }
        }

        /// <summary>
        /// 鍵アクション.
        /// </summary>
        /// <param name="id">Identifier.</param>
        private void LockedAction(int id)
        {
            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen);
        }
        /// <summary>
        /// 長押しアクション.
        /// </summary>
        private void LongAction(int id)
        {
            Model.UserMaterial uMateria = MateriaManager.Data.GetUserMaterial(id);
            if (uMateria == null)
            {
                return;
            }

            // Long press records the materia for locking only when no lock target is pending.
            if (MateriaManager.State.LockUserMateriaId == 0)
            {
                Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
                MateriaManager.State.LockUserMateriaId = uMateria.id;
            }
        }
    }
}
