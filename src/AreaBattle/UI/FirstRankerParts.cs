/*
 * Fills one entry of the first rankers list from AreaBattleManager.Data.FirstRanks: the texts, a
 * self or other frame, and either the first-place image or the sequence number. The weapon
 * portrait and the job thumbnail come from two enumerators that are stepped by hand. UpdateItem
 * creates each one and steps it once, so a texture already in the cache is shown at once. Update
 * then steps any unfinished one every frame until its texture arrives. The animator bools
 * "SetGirl" and "SetJob" follow each image, and OnStatus opens the status screen for the stored
 * user.
 */
using Nordatro;
using Menu;
using Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    public class FirstRankerParts : MonoBehaviour, IReuseItem
    {
        [SerializeField]
        private Sprite selfFlame;
        [SerializeField]
        private Sprite otherFlame;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private RawImage jobImage;
        [SerializeField]
        private RawImage girlImage;
        [SerializeField]
        private Image flameImage;
        [SerializeField]
        private Text titleText;
        [SerializeField]
        private Text nameText;
        [SerializeField]
        private Text fameValue;
        [SerializeField]
        private Text winCount;
        [SerializeField]
        private Text loseCount;
        [SerializeField]
        private Text numberRegend;
        [SerializeField]
        private Image firstRegend;
        [SerializeField]
        private UIDragScrollView statusDrag;
        
        /// <summary>
        /// Stepped by hand in Update, not through StartCoroutine, and null once finished. Each
        /// UpdateItem replaces both, so a reused item stops loading for its previous user.
        /// </summary>
        private IEnumerator setupWeapon;
        private IEnumerator setupNPC;
        /// <summary>
        /// The entry's user id, which OnStatus uses.
        /// </summary>
        private int userId;

        public void UpdateItem(int count)
        {
            var champion = AreaBattleManager.Data.FirstRanks[count];
            userId = champion.user_id;
            setupWeapon = SetupWeapon(champion.weapon_id);
            // The first MoveNext runs the loader up to its first yield. A cached texture is
            // therefore set in this same call, without waiting for Update.
            setupWeapon.MoveNext();
            // The job is looked up in master data, and its texture_id, not the user's job_id, goes
            // to the NPC loader.
            var job = MasterData.GetJob(champion.job_id);
            setupNPC = SetupNPC(job.texture_id);
            setupNPC.MoveNext();
            // 自分のユーザーだったら闇の炎.
            if(champion.user_id == UserManager.userId)
            {
                flameImage.sprite = selfFlame;
            }
            else
            {
                flameImage.sprite = otherFlame;
            }
            titleText.text = string.Format("[{0}]", champion.title_name);
            nameText.text = champion.name;
            fameValue.text = champion.score.ToString();
            winCount.text = champion.daily_attack_win_count.ToString();
            loseCount.text = champion.daily_attack_lose_count.ToString();
            // A sequence of 1 shows the first-place image instead of a number; any other value,
            // including 0, is printed as text.
            if(champion.sequence == 1)
            {
                firstRegend.gameObject.SetActive(true);
                numberRegend.gameObject.SetActive(false);
            }
            else
            {
                firstRegend.gameObject.SetActive(false);
                numberRegend.gameObject.SetActive(true);
                numberRegend.text = champion.sequence.ToString();
            }
        }

        public void SetScrollView(UIScrollView scroll)
        {
            // Points the drag handler on the status area at the list's scroll view, so a drag that
            // starts there scrolls the list.
            statusDrag.scrollView = scroll;
        }

        private void Update()
        {
            if(setupWeapon != null)
            {
                // A false MoveNext means the loader ran to its end, so it is cleared and not
                // stepped again.
                if(!setupWeapon.MoveNext())
                {
                    setupWeapon = null;
                }
            }
            if(setupNPC != null)
            {
                if(!setupNPC.MoveNext())
                {
                    setupNPC = null;
                }
            }
        }

        private IEnumerator SetupWeapon(int id)
        {
            var asset = AreaBattleManager.Asset;
            girlImage.texture = asset.WeaponStandS1(id);
            // テクスチャがなかったらAssetBundle読み込み.
            if(girlImage.texture == null)
            {
                // On a cache miss, SetGirl is cleared, the image is hidden and the bundle load is
                // queued; the loop below then checks the cache again on each step.
                animator.SetBool("SetGirl", false);
                girlImage.enabled = false;
                asset.LoadEnqueueWeaponStandS1(id);
                // There is no limit on attempts: without a texture, this keeps polling every
                // frame.
                while(girlImage.texture == null)
                {
                    yield return null;
                    girlImage.texture = asset.WeaponStandS1(id);
                }
            }
            girlImage.enabled = true;
            girlImage.SetNativeSize();
            animator.SetBool("SetGirl", true);
        }

        private IEnumerator SetupNPC(int id)
        {
            var asset = AreaBattleManager.Asset;
            jobImage.texture = asset.NPCThumbnail(id);
            // テクスチャがなかったらAssetBundle読み込み.
            if(jobImage.texture == null)
            {
                // Same pattern as SetupWeapon, using the NPC thumbnail and the SetJob flag.
                animator.SetBool("SetJob", false);
                jobImage.enabled = false;
                asset.LoadEnqueueNPCThumbnail(id);
                while(jobImage.texture == null)
                {
                    yield return null;
                    jobImage.texture = asset.NPCThumbnail(id);
                }
            }
            jobImage.enabled = true;
            jobImage.SetNativeSize();
            animator.SetBool("SetJob", true);
        }
        
        
        public void OnStatus()
        {
            // The local user's own id opens StartStatus and any other id opens StartOtherStatus;
            // nothing happens when no status manager instance exists.
            var status = SingletonMonoBehaviour<StatusEngine.StatusSceneManager>.Instance;
            if(status != null)
            {
                // 自分のもの.
                if(userId == UserManager.userId)
                {
                    status.StartStatus();
                }
                else
                {
                    status.StartOtherStatus(userId);
                }
            }
        }
    }
}
