/*
 * Shows one weapon in the weapon selection scroll and turns taps into dock entry requests.
 * UpdateItem binds the item to an entry of Data.SortUserWeaponIds and starts loading its face,
 * which UpdateImage then polls until it is set. A tap on an available weapon records it in State
 * and then sends Confirm, sends BedIn, or sends BedIn after the lost-repair price is accepted.
 */
using Nordatro;
using Nordatro.Sound;
using Model;
using UnityEngine;
using WeaponStatus;

namespace Hospital.UI
{
    public class WeaponItem : MonoBehaviour, IReuseItem
    {
        [SerializeField]
        Note.UI.WeaponParts parts;
        //-------------------------------------
        UserWeapon uWeapon;
        /// <summary>
        /// True for weapons that are hunting, already in a dock or undamaged; these get a mask and
        /// only a sound on tap.
        /// </summary>
        bool locked;
        /// <summary>
        /// Set once SetFace reports the face applied, after which UpdateImage does nothing.
        /// </summary>
        bool finished;

        public void UpdateItem(int count)
        {
            int newId = HospitalManager.Data.SortUserWeaponIds[count];
            uWeapon = HospitalManager.Data.GetUserWeapon(newId);
            HospitalManager.Asset.LoadGirlFace(uWeapon);
            //--------------------------------------
            parts.Setup(uWeapon);
            parts.EnableClick(true);
            locked = false;
            locked |= uWeapon.hunting;
            locked |= uWeapon.in_dock;
            locked |= uWeapon.NoDamage();
            parts.EnableMask(locked);
            //--------------------------------------
            finished = false;
            UpdateImage(false);
        }

        public void SetScrollView(UIScrollView scrollView)
        {
            parts.SetScrollView(scrollView);
            parts.onClick = OnClickAction;
            parts.onLongPress = OnWeaponStatus;
        }

        public void UpdateImage(bool tween = true)
        {
            if (finished || uWeapon == null) return;
            Texture2D tex = HospitalManager.Asset.GetGirlFace(uWeapon);
            finished = parts.SetFace(tex, tween);
        }

        public void OnClickAction()
        {
            if (locked)
            {   //修理中の武器、入院中の武器を選択した場合は、効果音。
                SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen);
                return;
            }
            SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
            HospitalManager.State.UserWeaponId = uWeapon.id;
            // With GameData.CarteConfirm on, the chart panel flow handles the choice. Otherwise a
            // lost weapon needs the lost-repair price accepted first, with HighSpeed forced on.
            if (GameData.CarteConfirm)
            {
                SceneFront.TryShowLoading(true, true);
                HospitalManager.State.SendEvent(Task.EventKey.Confirm);
            }
            else if (uWeapon.IsLost())
            {
                HospitalManager.Front.RepairConfirm.Show((bool yes) =>
                {
                    if (yes)
                    {
                        SceneFront.TryShowLoading(true, true);
                        HospitalManager.State.HighSpeed = true;
                        HospitalManager.State.SendEvent(Task.EventKey.BedIn);
                    }
                    else
                    {
                        // A refusal clears the weapon chosen above.
                        HospitalManager.State.UserWeaponId = 0;
                    }
                });
            }
            else
            {
                SceneFront.TryShowLoading(true, true);
                HospitalManager.State.SendEvent(Task.EventKey.BedIn);
            }
        }

        public void OnWeaponStatus()
        {
            SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
            StatusManager.Show(uWeapon, null);
        }
    }
}
