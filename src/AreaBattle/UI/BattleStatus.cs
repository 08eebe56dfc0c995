/*
 * Fills a battle status card for one PvP user. SetupData writes the title, name, rank, class,
 * equipped weapon name and an optional comment balloon. It shows either the daily defense wins or
 * the daily attack wins and losses, chosen by the serialized isOther flag, and then rebuilds the
 * row of stars. SetupTexture supplies the two portraits separately, and EnableEmerged decides
 * whether PlayEmergedSE makes any sound. SetShow drives the animator's "IsShow" bool, and IsSetup
 * lets callers poll until the "Setup" state has played through. OpenProfile uses the user id
 * stored by SetupData, so SetupData has to run first.
 */
using AreaBattle.Task;
using Global.UI;
using Nordatro;
using Sound = Nordatro.Sound;
using Menu;
using Model;
using StatusEngine;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    /// <summary>
    /// エリアバトル戦績ステータス.
    /// </summary>
    public class BattleStatus : MonoBehaviour
    {	
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private RawImage girlImage;
        [SerializeField]
        private RawImage npcImage;
        [SerializeField]
        private Image emergedBase;
        [SerializeField]
        private Image emergedLabel;
        [SerializeField]
        private Text titleName;
        [SerializeField]
        private Text userName;
        [SerializeField]
        private Text rankNumber;
        [SerializeField]
        private Text nobilityText;
        [SerializeField]
        private Text resultsText;
        // 装備中の武器名前.
        [SerializeField]
        private Text weaponName;
        [SerializeField]
        private GameObject balloon;
        [SerializeField]
        private Text commentText;
        [SerializeField]
        private RectTransform starLayout;
        [SerializeField]
        private GameObject plusIcon;
        [SerializeField]
        private Prefab starPreafb;
        [SerializeField]
        private bool isOther;

        /// <summary>
        /// Set by SetupData and read by OpenProfile; it stays 0 until SetupData has run.
        /// </summary>
        private int userId;
	
        public bool IsSetup
        {
            get
            {
                // Only layer 0 is read. normalizedTime reaches 1 at the end of one pass through
                // the state, so this is false while "Setup" is still playing or while another
                // state is current.
                var normal = animator.GetCurrentAnimatorStateInfo(0);
                return normal.IsName("Setup") && 1f <= normal.normalizedTime;
            }
        }

        public void SetupData(PvpUser user)
        {
            userId = user.user_id;

            // テキスト.
            titleName.text = string.Format("【{0}】", user.title_name);
            userName.text = user.name;
            // Example: an area_rank of 3 is shown as "3位".
            rankNumber.text = user.area_rank + "位";
            nobilityText.text = user.pvp_class;
            // 武器情報.
            Weapon weapon = MasterData.GetWeapon(user.weapon_id);
            weaponName.text = weapon.name;

            // コメントあり.
            if (string.IsNullOrEmpty(user.comment))
            {
                // A null or empty comment hides the whole balloon, and commentText keeps its old
                // text out of sight.
                balloon.SetActive(false);
            }
            else
            {
                balloon.SetActive(true);
                commentText.text = user.comment;
            }

            // 戦績.
            if (isOther)
            {
                // When isOther is set, only the daily defense win count is shown; otherwise the
                // daily attack wins and losses are shown.
                resultsText.text = string.Format("返り討ち {0}回", user.daily_defense_win_count);
            }
            else
            {
                resultsText.text = string.Format("{0}勝 {1}敗", user.daily_attack_win_count, user.daily_attack_lose_count);
            }

            // それぞれの階級の星の数をセットアップ.
            
            // （紐付いている星をすべて消す）.
            List<Transform> starTransList = new List<Transform>();
            // Stars are reused, not destroyed. Every child of starLayout whose name contains
            // "Star" is hidden and collected in child order, so list index i is the i-th star
            // shown.
            foreach (Transform trans in starLayout)
            {
                if (trans.name.Contains("Star"))
                {
                    starTransList.Add(trans);
                    trans.gameObject.SetActive(false);
                }
            }
            
            plusIcon.SetActive(false);
            // Example with max_star_count 5: a star_count of 3 shows three stars, and a star_count
            // of 7 shows five stars, then turns on the plus icon at i = 5 and stops. With
            // max_star_count 0 or less, no star is shown and the plus icon appears as soon as
            // star_count is positive.
            for (int i = 0; i < user.star_count; i++)
            {
                // 最大数を超えていたら抜ける.
                if (user.max_star_count <= i)
                {
                    plusIcon.SetActive(true);
                    break;
                }

                if (i < starTransList.Count)
                {
                    starTransList[i].gameObject.SetActive(true);
                }
                else
                {
                    // プレハブを変換.
                    var star = starPreafb.CloneAsChildren(starLayout, CloneMode.FollowParent);
                    // A star is cloned under starLayout only when no collected star is left. Its
                    // scale is forced to one, and naming it "Star" lets the next SetupData collect
                    // and reuse it.
                    star.transform.localScale = Vector3.one;
                    star.name = "Star";
                }
            }
        }

        /// <summary>
        /// Both images are switched on and sized to the native pixel size of the given textures.
        /// </summary>
        public void SetupTexture(Texture2D girl, Texture2D npc)
        {
            // 武器テクスチャ.
            girlImage.enabled = true;
            girlImage.texture = girl;
            girlImage.SetNativeSize();
            
            // NPCテクスチャ.
            npcImage.enabled = true;
            npcImage.texture = npc;
            npcImage.SetNativeSize();
        }

        public void EnableEmerged(bool value)
        {
            emergedBase.enabled = value;
            emergedLabel.enabled = value;
        }
        
        public void PlayEmergedSE()
        {
            // 二つとも有効の時に再生.
            if (emergedBase.enabled && emergedLabel.enabled)
            {
                // Plays only when EnableEmerged(true) last left both images enabled; if either is
                // off, nothing is played.
                SoundController.PlaySE(Sound.SE.GuardBreak);
            }
        }
		
        public void SetShow(bool value)
        {
            animator.SetBool("IsShow", value);
        }

        public void OpenProfile()
        {
            // The callback handed to TryAction passes the saved id to StartOtherStatus, with no
            // check against the local user.
            SingletonMonoBehaviour<StatusSceneManager>.TryAction(status =>
            {
                status.StartOtherStatus(userId);
            });
        }	
    }
}
