/*
 * Shows one partner slot of the user's deck: a role icon chosen by slot index, job and weapon
 * names and images, and the name of the plan for that slot. Setup fills the texts at once but only
 * stores the image loads as enumerators, which Update advances every frame. Each load keeps asking
 * the asset manager for its texture until one is returned, then fades the image in over 0.2
 * seconds. ChangePlan records this slot in the battle data and raises the DefenseList event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using Model;
using AssetLoad;
using Nordatro.UI;

namespace AreaBattle.UI
{
    public class DeckPartner : MonoBehaviour
    {
        [SerializeField]
        private Image roleIcon;

        [SerializeField]
        private RawImage jobIcon;
        [SerializeField]
        private RawImage weaponIcon;

        [SerializeField]
        private Text jobName;
        [SerializeField]
        private Text weaponName;
        [SerializeField]
        private Text planName;

        [SerializeField]
        private Sprite[] roles;

        private int partnerIndex;

        /// <summary>
        /// Pending image loads. Replacing one in Setup drops the earlier load, and each is cleared
        /// when it finishes.
        /// </summary>
        private IEnumerator setJob;
        private IEnumerator setWeapon;
        private Tween jobTween;
        private Tween weaponTween;

        public void Setup(int index, int jobId, int weaponId)
        {
            partnerIndex = index;

            roleIcon.sprite = roles[index];
            roleIcon.SetNativeSize();

            // Stays hidden until the new texture arrives, so the previous partner's image is not
            // shown meanwhile.
            jobIcon.enabled = false;
            var job = Nordatro.MasterData.GetJob(jobId);
            if (job != null)
            {
                jobName.text = job.name;
                setJob = SetJob(job.texture_id);
            }
            else
            {
                jobName.text = string.Empty;
                setJob = null;
            }

            weaponIcon.enabled = false;
            var weapon = Nordatro.MasterData.GetWeapon(weaponId);
            if (weapon != null)
            {
                weaponName.text = weapon.name;
                setWeapon = SetWeapon(weapon.id);
            }
            else
            {
                weaponName.text = string.Empty;
                setWeapon = null;
            }

            var plan = AreaBattleManager.Data.PartnerIndexPlan(index);
            if (plan != null)
            {
                planName.text = plan.name;
            }
            else
            {
                planName.text = "未選択";
            }
        }

        private void Update()
        {
            if (setJob != null
                && !setJob.MoveNext())
            {
                setJob = null;
            }

            if (setWeapon != null
                && !setWeapon.MoveNext())
            {
                setWeapon = null;
            }
        }

        /// <summary>
        /// As an iterator, none of this body runs until Update first calls MoveNext, so the tween
        /// check and texture reset happen one frame after Setup.
        /// </summary>
        private IEnumerator SetJob(int id)
        {
            if (jobTween != null && jobTween.IsPlaying())
            {
                jobTween.Kill();
            }

            jobIcon.texture = null;
            // Asks again each frame for as long as NPCThumbnail returns null.
            while (true)
            {
                jobIcon.texture = AreaBattleManager.Asset.NPCThumbnail(id);
                if (jobIcon.texture != null)
                    break;

                yield return null;
            }

            jobIcon.enabled = true;
            jobIcon.SetNativeSize();

            // Alpha starts at 0 so the fade runs from fully transparent to opaque.
            jobIcon.color = new Color(1f, 1f, 1f, 0f);
            jobTween = jobIcon.DOFade(1f, 0.2f);
        }

        private IEnumerator SetWeapon(int id)
        {
            if (weaponTween != null && weaponTween.IsPlaying())
            {
                weaponTween.Kill();
            }

            weaponIcon.texture = null;
            while (true)
            {
                weaponIcon.texture = AreaBattleManager.Asset.WeaponStandS1(id);
                if (weaponIcon.texture != null)
                    break;

                yield return null;
            }
            weaponIcon.enabled = true;
            weaponIcon.SetNativeSize();

            weaponIcon.color = new Color(1f, 1f, 1f, 0f);
            weaponTween = weaponIcon.DOFade(1f, 0.2f);
        }

        public void ChangePlan()
        {
            // The slot index is stored before the event is sent, so the battle data names this
            // partner when DefenseList is handled.
            AreaBattleManager.Data.DeckPartnerIndex = partnerIndex;
            AreaBattleManager.FSM.SendEvent(AreaBattle.Task.EventKey.DefenseList);
        }
    }
}
