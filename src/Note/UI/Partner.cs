/*
 * One party slot in the memo detail. It shows a job and weapon pair through EditPartyPair and
 * turns the pair's clicks and long presses into state changes or status views. Setup binds the
 * handlers and starts image polling, and EmptySetup clears them and marks the slot done.
 * UpdateImage, called each frame by MemoDetail, sets the images until both are ready.
 */
using Global;
using UnityEngine;

namespace Note.UI
{
    public class Partner : MonoBehaviour
    {

        /// <summary>
        /// 編成上の並び番号
        /// </summary>
        public enum Index
        {
            None,
            First,
            Second,
            Third,
        }

        /// <summary>
        /// The index is cast to int and written as PageWeaponIndex or PageJobIndex, so First to
        /// Third become 1 to 3. None is 0, the value that WeaponList.BackButton writes back.
        /// </summary>
        [Header("装備番号")]
        [SerializeField]
        private Index index;

        [SerializeField, Space(10)]
        private EditPartyPair pair;

        private bool finished;
        private Model.UserJob uJob;
        private Model.UserWeapon uWeapon;

        public void Setup(Model.UserJob userJob, Model.UserWeapon userWeapon)
        {
            uJob = userJob;
            uWeapon = userWeapon;
            pair.onEmptyClick = OnEmptyChange;
            pair.onWeaponClick = OnWeaponChange;
            pair.onWeaponLongPress = OnWeaponStatus;
            pair.onJobClick = OnJobChange;
            pair.onJobLongPress = OnJobStatus;
            pair.Setup(userJob, userWeapon);
            // The First slot's marker is on when this slot lacks a job or a weapon; other slots
            // never show it.
            pair.EnableFirst((userJob == null || userWeapon == null) && Index.First == index);
            finished = false;
            UpdateImage(false);
        }

        public void EmptySetup()
        {
            uJob = null;
            uWeapon = null;
            pair.onEmptyClick = null;
            pair.onWeaponClick = null;
            pair.onWeaponLongPress = null;
            pair.onJobClick = null;
            pair.onJobLongPress = null;
            pair.Setup(null, null);
            // An empty First slot always shows the marker.
            pair.EnableFirst(Index.First == index);
            // Marked finished so that UpdateImage never loads anything for an empty slot.
            finished = true;
        }

        public void UpdateImage(bool tween = true)
        {
            if (finished)
            {
                return;
            }

            finished = true;
            var asset = NoteManager.Asset;
            if (uJob != null)
            {
                // finished stays true only if every part that is present returns true from its
                // setter. Any false keeps it false, and the next call retries.
                finished &= pair.SetJob(asset.GetJobStand(uJob), tween);
            }

            if (uWeapon != null)
            {
                finished &= pair.SetFace(asset.GetWeaponM1(uWeapon), tween);
            }
        }

        private void OnEmptyChange()
        {
            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
            NoteManager.State.PageWeaponIndex = (int)index;
        }

        private void OnWeaponChange()
        {
            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
            NoteManager.State.PageWeaponIndex = (int)index;
        }

        private void OnWeaponStatus()
        {
            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
            // A long press opens the status view for this slot's weapon.
            WeaponStatus.StatusManager.Show(uWeapon);
        }

        private void OnJobChange()
        {
            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
            NoteManager.State.PageJobIndex = (int)index;
        }

        private void OnJobStatus()
        {
            Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
            JobStatus.StatusManager.Show(uJob);
        }
    }
}
