/*
 * Fills one row of the list-style scroll with a single materia: its details, its markers and the
 * girl icon of the weapon it is equipped on. Like the grid rows, it gives the parts either a
 * selection click handler or a handler that only plays the locked sound, and it shows the
 * materia's place in the shared SelectUserMateriaIds as a numbered badge. The materia icon and
 * girl icon can arrive later, so UpdateItem stores their ids and Update polls each frame until
 * SetIcon or SetGirl reports success, then zeroes the id.
 */
namespace Materia.UI
{
    using UnityEngine;

    /// <summary>
    /// マテリアリスト一覧アイテム.
    /// </summary>
    public class MateriaListItem : MonoBehaviour, Nordatro.IReuseItem
    {
        #region Field
        [SerializeField]
        private Nordatro.ReuseScroll reuseScroll;

        [SerializeField]
        private MateriaListParts parts;

        /// <summary>
        /// Material id whose icon is still pending; 0 when nothing is pending.
        /// </summary>
        private int iconId;

        /// <summary>
        /// Weapon id whose girl icon is still pending; 0 when none, which includes unequipped
        /// materia.
        /// </summary>
        private int weaponId;

        [SerializeField] private MateriaListType listType;
        #endregion

        /// <summary>
        /// リスト型のセット処理.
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
            // count indexes the sorted ids directly; MateriaList sizes this scroll to exactly one
            // row per id.
            var ids = MateriaManager.Data.GetSortMateriaIds(listType);
            Model.UserMaterial uMateria = MateriaManager.Data.GetUserMaterial(ids[count]);

            Model.UserWeapon equip = MateriaManager.Data.GetEquipUserWeapon(uMateria.id);
            // Only the lock marker can show here; the new and record markers stay off in this
            // list.
            parts.Setup(uMateria, true, false, false);
            parts.SetScrollView(reuseScroll.ScrollView);
            parts.EnableClick(true);
            parts.onLongPress = LongAction;

            bool isShadow = false;
            // Same rule as the grid rows: Grind and Slave shade protected or equipped materia,
            // while Master and Unknown shade only those equipped on a hunting weapon.
            if (listType == MateriaListType.Grind || listType == MateriaListType.Slave)
            {
                isShadow = uMateria.protect;
                isShadow |= equip != null;
            }
            else if (listType == MateriaListType.Master || listType == MateriaListType.Unknown)
            {
                isShadow = equip != null && equip.hunting;
            }

            if (isShadow)
            {
                parts.onClick = LockedAction;
            }
            else
            {
                parts.onClick = ClickAction;
            }

            parts.EnableShadow(isShadow);

            // Cleared first so a reused row does not keep polling for the previous materia's
            // weapon.
            weaponId = 0;
            iconId = uMateria.material_id;
            // Queues the load, then tries once without a fade; Update retries with a fade.
            MateriaManager.Asset.LoadMateriaIconEnqueue(iconId);
            parts.SetIcon(MateriaManager.Asset.GetMateriaIcon(iconId), false);

            var uWeapon = MateriaManager.Data.GetEquipUserWeapon(uMateria.id);
            if (uWeapon != null)
            {
                weaponId = uWeapon.weapon_id;
                MateriaManager.Asset.LoadGirlIconEnqueue(weaponId);
                // Setup hid the girl image, so unequipped materia show none.
                parts.SetGirl(MateriaManager.Asset.GetGirlIcon(weaponId), false);
            }

            MateriaSelected();
        }

        private void MateriaSelected()
        {
            var list = MateriaManager.Data.SelectUserMateriaIds;

            // The badge shows the 1-based selection order, e.g. the second selected materia shows
            // 2.
            int index = list.FindDataIndex(i => i == parts.UserMaterialId);
            if (0 <= index)
            {
                parts.Select(true, index + 1);
            }
            else
            {
                parts.Select(false);
            }
        }

        private void Update()
        {
            if (0 < iconId)
            {
                // Clearing the id stops further polling once the icon is shown.
                if (parts.SetIcon(MateriaManager.Asset.GetMateriaIcon(iconId), true))
                {
                    iconId = 0;
                }
            }

            if (0 < weaponId)
            {
                if (parts.SetGirl(MateriaManager.Asset.GetGirlIcon(weaponId), true))
                {
                    weaponId = 0;
                }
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

            if (listType == MateriaListType.Grind || listType == MateriaListType.Slave)
            {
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
                        // Adds only while fewer than 10 are selected; this row does not check
                        // MateriaFusion.
                        if (list.Count < 10)
                        {
                            list.Add(id);
                            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
                        }
                        else
                        {
                            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen);
                        }
                    }
                    else
                    {
                        // Tapping a selected materia again removes it, which renumbers those after
                        // it.
                        list.RemoveAt(index);
                        Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapBack);
                    }

                    // Redraws the visible rows so their badges update.
                    reuseScroll.Refresh();
                }
            }
            else
            {
                // Other list types pick one materia into State, and only while none is picked.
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

        private void LongAction(int id)
        {
            Model.UserMaterial uMateria = MateriaManager.Data.GetUserMaterial(id);
            if (uMateria == null)
            {
                return;
            }

            // Long press records the materia for locking only if no lock target is pending.
            if (MateriaManager.State.LockUserMateriaId == 0)
            {
                Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
                MateriaManager.State.LockUserMateriaId = uMateria.id;
            }
        }
    }
}
