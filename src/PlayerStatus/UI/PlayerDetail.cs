/*
 * Main player card of the status screen: weapon and job images, name, title, rank, comment, class,
 * guild, win and loss counts, title count, and the battle-record subpanel. Setup reads the current
 * UserDetail and the Myself flag from Manager.Data and the images from Manager.Asset, so the
 * weapon and job load coroutines should have finished first. Show, record and hide are animator
 * states. ShowEnable and RecordEnable set animator bools, and IsShow, IsHide and IsRecord report
 * whether that state has played through. The edit, record and register buttons only send events to
 * the state machine.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayerStatus;
using PlayerStatus.UI;
using Nordatro;

namespace PlayerStatus.UI
{
    /// <summary>
    /// 武器、Job名前、コメントなどの表示を管理
    /// </summary>
    public class PlayerDetail : MonoBehaviour
    {
        [SerializeField]
        private UIWidget widget;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private RawImage girlImage;

        [SerializeField]
        private RawImage jobImage;

        [SerializeField]
        private Image jobClass;

        [SerializeField]
        private Text userTitle;

        [SerializeField]
        private Text userName;

        [SerializeField]
        private Text userRank;

        [SerializeField]
        private Text userComment;

        [SerializeField]
        private Text userClass;

        [SerializeField]
        private Text weaponName;

        [SerializeField]
        private Text jobName;

        [SerializeField]
        private Text guildName;

        [SerializeField]
        private Text winCount;

        [SerializeField]
        private Text loseCount;

        [SerializeField]
        private Text titleCount;

        [SerializeField]
        private GameObject titleEdit;

        [SerializeField]
        private GameObject nameEdit;

        [SerializeField]
        private GameObject commentEdit;

        [SerializeField]
        private GameObject guildButton;

        [SerializeField]
        private GameObject deviceButton;

        [SerializeField]
        private BattleRecord battleRecord;

        [SerializeField]
        private Sprite[] classIcons;

        public bool IsShow
        {
            get { return AnimatorState("Show"); }
        }

        public bool IsHide
        {
            get { return AnimatorState("Hide"); }
        }

        public bool IsRecord
        {
            get
            {
                return AnimatorState("Record");
            }
        }

        /// <summary>
        /// True only once layer 0 is in the named state with normalizedTime above 1, so a value of
        /// exactly 1 does not count yet. An inactive or disabled animator always reports false.
        /// </summary>
        bool AnimatorState(string name)
        {
            if (animator.isActiveAndEnabled)
            {
                var info = animator.GetCurrentAnimatorStateInfo(0);
                return info.IsName(name) && 1f < info.normalizedTime;
            }
            return false;
        }

        /// <summary>
        /// Turning the card on also reactivates every direct child, which undoes any child hidden
        /// earlier; turning it off leaves the children's own flags unchanged.
        /// </summary>
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
            if (value)
            {
                foreach (Transform item in transform)
                {
                    item.gameObject.SetActive(true);
                }
            }
        }

        public void ShowEnable(bool value)
        {
            // Skipped while the animator is inactive, so a bool set while the card is hidden is
            // not applied.
            if (animator.isActiveAndEnabled)
            {
                animator.SetBool("IsShow", value);
            }
        }

        public void RecordEnable(bool value)
        {
            if (animator.isActiveAndEnabled)
            {
                animator.SetBool("IsRecord", value);
            }
        }

        public void TouchEnable(bool value)
        {
            widget.alpha = (value) ? 1f : 0f;
        }

        /// <summary>
        /// 表示情報
        /// </summary>
        public void Setup()
        {
            var detail = Manager.Data.UserDetail;
            var myself = Manager.Data.Myself;

            // The edit buttons and the device button appear only when the player is viewing their
            // own status.
            titleEdit.SetActive(myself);
            nameEdit.SetActive(myself);
            commentEdit.SetActive(myself);
            deviceButton.SetActive(myself);

            girlImage.enabled = true;
            girlImage.texture = Manager.Asset.GetWeapon();
            girlImage.SetNativeSize();

            jobImage.enabled = true;
            jobImage.texture = Manager.Asset.GetJob();
            jobImage.SetNativeSize();

            // Rarity 1 picks icon 0. The index is clamped to 0–5, so a rarity of 0 or less uses
            // the first icon and 7 or more uses the sixth; this indexing needs at least six
            // classIcons.
            int classIndex = detail.user.current_job.rarity - 1;
            jobClass.sprite = classIcons[Mathf.Clamp(classIndex, 0, 5)];
            jobClass.SetNativeSize();

            userTitle.text = detail.user.title.name;
            userName.text = detail.user.name;
            userRank.text = detail.user.rank.ToString();
            userComment.text = detail.user.comment;
            userClass.text = detail.user.pvp_class;
            weaponName.text = detail.user.TryGetLeaderWeapon().name;
            jobName.text = detail.user.current_job.name;

            winCount.text = detail.attack_win_count.ToString();
            loseCount.text = detail.attack_lose_count.ToString();
            titleCount.text = detail.title_count.ToString();
            // Without a guild, the name is blanked and the button is hidden, which matches the
            // null check in OpenGuildDetail.
            if (detail.user.guild != null)
            {
                guildName.text = detail.user.guild.name;
                guildButton.SetActive(true);
            }
            else
            {
                guildName.text = string.Empty;
                guildButton.SetActive(false);
            }
            battleRecord.Setup(detail);
        }

        public void OnTitleEdit()
        {
            Manager.State.SendEvent(Task.EventKey.Title);
        }
        public void OnNameEdit()
        {
            Manager.State.SendEvent(Task.EventKey.UserName);
        }
        public void OnCommentEdit()
        {
            Manager.State.SendEvent(Task.EventKey.UserComment);
        }

        public void OnRecord()
        {
            Manager.State.SendEvent(Task.EventKey.Record);
        }
        public void OnRegister()
        {
            Manager.State.SendEvent(Task.EventKey.Register);
        }

        /// <summary>
        /// ギルド詳細を呼び出す
        /// @note GuildDetailは、Additiveで開く
        /// </summary>
        public void OpenGuildDetail()
        {
            // Reads the guild from Manager.Data when the button is tapped, so it follows the user
            // currently shown.
            var guild = Manager.Data.UserDetail.user.guild;
            if (guild != null)
            {
                GuildDetailEngine.GuildDetailSceneManager.Show(guild.id);
            }
        }
    }
}
