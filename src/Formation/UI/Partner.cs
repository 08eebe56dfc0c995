/*
 * Drives one job-and-weapon slot of a party edit screen through its EditPartyPair. Setup or
 * EmptySetup records the slot's job and weapon ids and a locked flag, and wires the pair's tap and
 * long-press callbacks. UpdateImage then pulls stand and face images from FormationManager.Asset
 * until both report done. Taps write this slot's Index into FormationManager.State as
 * WeaponPosition or JobPosition, unless the weapon is hunting or in the depot; in that case
 * HuntingMessage is shown instead. Long presses open the status view for the stored id.
 */
using UnityEngine;

namespace Formation.UI
{
    using Nordatro;
    using Nordatro.UI;
    using Note.UI;
    using Nordatro.Sound;


    public class Partner : MonoBehaviour
    {
        /// <summary>
        /// Shown through SceneFront.TryShowConfirm whenever a tap tries to change a locked slot.
        /// </summary>
        const string HuntingMessage =
        @"遠征中は編成出来ません。";

        /// <summary>
        /// The numeric value is what gets written into FormationManager.State, so First stores 1,
        /// not 0.
        /// </summary>
        public enum Index
        {
            None = 0,
            First = 1,
            Second = 2,
            Third = 3,
        }


        /// <summary>
        /// Which slot this component represents; only the First slot turns on the pair's
        /// EnableFirst marker when it is empty.
        /// </summary>
        [Header("装備番号")]
        [SerializeField]
        Index index                  = Index.None;

        [SerializeField]
        [Space(10)]
        EditPartyPair pair           = null;
        [SerializeField]
        UIScrollRect scroll          = null;


        /// <summary>
        /// True once the images are set or there is nothing to load; UpdateImage returns at once
        /// while it is true.
        /// </summary>
        bool finished                = false;
        /// <summary>
        /// Blocks the three change handlers; it is built from the weapon's hunting and in_depot
        /// flags.
        /// </summary>
        bool locked                  = false;


        /// <summary>
        /// Zero means no job or weapon; UpdateImage and the status handlers skip any id that is not
        /// positive.
        /// </summary>
        int jobId                    = 0;
        int weaponId                 = 0;



        public void Setup(Model.UserJob userJob,Model.UserWeapon userWeapon)
        {
            // If either side is missing, the whole slot is treated as empty. Nothing needs
            // loading, so finished starts true and the image pass is skipped.
            if(userJob == null || userWeapon == null)
            {
                locked                      = false;
                finished                    = true;

                jobId                       =
                weaponId                    = 0;

                pair.EnableFirst(Index.First == index);
            }
            else
            {
                locked                      = false;
                // Each |= folds in one reason to lock. For example, hunting false and in_depot
                // true still gives locked true.
                locked                     |= userWeapon.hunting;
                locked                     |= userWeapon.in_depot;
                finished                    = false;

                jobId                       = userJob.job_id;
                weaponId                    = userWeapon.weapon_id;

                pair.EnableFirst(false);
            }

            // Plain assignment replaces whatever handlers EmptySetup or an earlier Setup left on
            // the pair.
            pair.onEmptyClick               = OnEmptyChange;
            pair.onWeaponClick              = OnWeaponChange;
            pair.onWeaponLongPress          = OnWeaponStatus;
            pair.onJobClick                 = OnJobChange;
            pair.onJobLongPress             = OnJobStatus;

            pair.Setup(userJob, userWeapon);
            pair.SetScrollRect(scroll);

            // The first images go in without a tween. If an asset is not ready, finished stays
            // false, so a later UpdateImage call can retry.
            UpdateImage(false);
        }
        /// <summary>
        /// Clears the slot for display with no data. The handlers are nulled so taps do nothing,
        /// and finished is set true so UpdateImage loads nothing.
        /// </summary>
        public void EmptySetup()
        {
            jobId                           =
            weaponId                        = 0;

            pair.onEmptyClick               = null;
            pair.onWeaponClick              = null;
            pair.onWeaponLongPress          = null;
            pair.onJobClick                 = null;
            pair.onJobLongPress             = null;

            pair.Setup(null, null);
            pair.EnableFirst(Index.First == index);
            locked                          = false;
            finished                        = true;
        }

        /// <summary>
        /// Sets finished to true, then ANDs in each SetJob and SetFace result, so it stays true
        /// only when every requested image succeeded. For example, a job set while the face is not
        /// ready leaves it false for the next call.
        /// </summary>
        public void UpdateImage(bool tween = true)
        {
            if(finished){ return; }
            finished = true;


            var asset = FormationManager.Asset;
            var data  = FormationManager.Data;

            if(0 < jobId)
            {
                finished &= pair.SetJob(asset.GetJobStand(data.GetUserJob(jobId)), tween);
            }
            if(0 < weaponId)
            {
                finished &= pair.SetFace(asset.GetGirlFace(data.GetUserWeapon(weaponId)), tween);
            }
        }

        /// <summary>
        /// An empty slot's tap acts like a weapon tap and selects this slot's weapon position.
        /// </summary>
        void OnEmptyChange()
        {
            SoundController.PlaySE(SE.TapNext);

            if(locked)
            {
                SceneFront.TryShowConfirm(HuntingMessage);
                return;
            }

            FormationManager.State.WeaponPosition = (int)index;
        }
        void OnWeaponChange()
        {
            SoundController.PlaySE(SE.TapNext);

            if(locked)
            {
                SceneFront.TryShowConfirm(HuntingMessage);
                return;
            }

            FormationManager.State.WeaponPosition = (int)index;
        }
        /// <summary>
        /// Only a positive weaponId has a status to show; an empty slot ignores the long press and
        /// plays no sound.
        /// </summary>
        void OnWeaponStatus()
        {
            if(0 < weaponId)
            {
                SoundController.PlaySE(SE.TapNext);

                var userWeapon  = FormationManager.Data.GetUserWeapon(weaponId);
                WeaponStatus.StatusManager.Show(userWeapon);
            }
        }

        /// <summary>
        /// Same lock check as the weapon handlers, but selects the job position instead.
        /// </summary>
        void OnJobChange()
        {
            SoundController.PlaySE(SE.TapNext);

            if(locked)
            {
                SceneFront.TryShowConfirm(HuntingMessage);
                return;
            }

            FormationManager.State.JobPosition = (int)index;
        }
        void OnJobStatus()
        {
            if(0 < jobId)
            {
                SoundController.PlaySE(SE.TapNext);

                var userJob = FormationManager.Data.GetUserJob(jobId);
                JobStatus.StatusManager.Show(userJob);
            }
        }
    }
}
