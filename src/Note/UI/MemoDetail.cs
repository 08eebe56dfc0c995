/*
 * Shows one deck pattern in detail: its title and number, one Partner per slot, a deck scroll, and
 * the clear and equip buttons. Setup clears the old state, fills the partners through
 * SetupPattern, clones a fresh DeckScroll under the drag view and sets the buttons; Refresh does
 * the same but keeps the existing scroll. Write, equip and clear each open a confirm dialog first,
 * and their callbacks change the data through NoteManager.Data before rebuilding or refreshing the
 * view. While a pattern is set, Update polls partner and scroll images, and it turns the object
 * off once the close animation ends.
 */
using DG.Tweening;
using Global.UI;
using Nordatro;
using Model;
using UnityEngine;

namespace Note.UI
{

    public class MemoDetail : MonoBehaviour
    {

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private UIInput titleInput;

        [SerializeField]
        private UnityEngine.UI.Text memoTitle;

        [SerializeField]
        private UnityEngine.UI.Text memoNumber;

        [SerializeField]
        private Partner[] partners;

        [SerializeField, Space(10)]
        private ButtonEvent clearButton;

        [SerializeField]
        private ButtonEvent equipButton;

        [SerializeField]
        private UnityEngine.UI.Image clearImage;

        [SerializeField]
        private UnityEngine.UI.Image equipImage;

        [SerializeField]
        private Sprite[] clearSprites;

        [SerializeField]
        private Sprite[] equipSprites;

        [SerializeField, Space(10)]
        private Prefab scrollPrefab;

        [SerializeField]
        private DeckScroll deckScroll;

        [SerializeField]
        private UIDragScrollView deckDrag;

        /// <summary>
        /// The pattern shown now. It is null before the first Setup and after Clear, and while it
        /// is null Update leaves the partners and scroll alone.
        /// </summary>
        private Model.UserDeckPattern deckPattern;

        /// <summary>
        /// Cached animator state, read in Update to detect the end of the Hide clip.
        /// </summary>
        private AnimatorStateInfo info;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        /// <summary>
        /// 詳細情報のセットアップ
        /// </summary>
        public void Setup(Model.UserDeckPattern pattern)
        {
            // Clear destroys the previous scroll first, so repeated Setup calls replace the clone
            // instead of stacking another one under the drag view.
            Clear();
            deckPattern = pattern;
            SetupPattern(deckPattern);

            // デッキスクロールのセットアップ
            int sequence = NoteManager.State.DeckSequence;
            var indexes = NoteManager.Data.FindUserDeckIndex(sequence);
            var decks = NoteManager.Data.SortDecks;
            // CenterSort combines the index found for the current deck sequence with the sorted
            // decks, and the result is the order in which the scroll's items are made.
            int[] deckIndex = ArrayManager.CenterSort(indexes, decks);

            var parent = deckDrag.transform;
            var scrollObj = scrollPrefab.CloneAsChildren(parent, CloneMode.FollowParent);
            deckScroll = scrollObj.GetComponent<DeckScroll>();
            deckScroll.Init();
            // Make runs after Init on the new clone. The drag view is then pointed at this clone's
            // UIScrollView, because Clear destroyed the old one.
            deckScroll.Make(deckIndex);

            // ドラッグスクロールのセットアップ
            deckDrag.scrollView = scrollObj.GetComponent<UIScrollView>();

            // ボタンのセットアップ
            CheckButton();
        }

        /// <summary>
        /// 再設定
        /// </summary>
        public void Refresh()
        {
            // Refresh requires an earlier Setup, because it reuses deckPattern and deckScroll as
            // they are.
            SetupPattern(deckPattern);
            deckScroll.Refresh();

            // ボタンのセットアップ
            CheckButton();
        }

        /// <summary>
        /// ボタンの状態を更新
        /// </summary>
        public void CheckButton()
        {
            // Equip is enabled only when the current deck reports IsEdit and the pattern reports
            // IsEquip. Clear is enabled when IsWeaponEmpty is false.
            int sequence = NoteManager.State.DeckSequence;
            var target = NoteManager.Data.GetUserDeck(sequence);
            EnableEquipButton(target.IsEdit() && deckPattern.IsEquip());
            EnableClearButton(!deckPattern.IsWeaponEmpty());
        }

        /// <summary>
        /// データを全て削除
        /// </summary>
        public void Clear()
        {
            if (deckScroll != null)
            {
                Destroy(deckScroll.gameObject);
                deckScroll = null;
            }

            // The pattern is reset after the scroll is gone; Setup assigns a new one right after
            // calling this.
            deckPattern = null;
        }

        /// <summary>
        /// The pattern is read from DetailPageId rather than deckPattern, and WritePageDate is
        /// passed as the dialog's result callback.
        /// </summary>
        public void WriteButton()
        {
            int sequence = NoteManager.State.DeckSequence;
            var target = NoteManager.Data.GetUserDeck(sequence);
            int patternId = NoteManager.State.DetailPageId;
            var pattern = NoteManager.Data.GetUserDeckPattern(patternId);
            NoteManager.Front.Confirm.ShowWrite(pattern, target, WritePageDate);
        }

        /// <summary>
        /// 書き込みの確認
        /// </summary>
        private void WritePageDate(bool ok)
        {
            if (ok)
            {
                int sequence = NoteManager.State.DeckSequence;
                int id = NoteManager.State.DetailPageId;
                // Writes the pattern for the current deck. The pattern returned is the one Setup
                // rebuilds the view from, and UpdatePageId records which page changed.
                var edit = NoteManager.Data.WriteUserDeckPattern(id, sequence);
                NoteManager.State.UpdatePageId = id;
                Setup(edit);
            }
        }

        /// <summary>
        /// 装備のボタン表示切り替え
        /// </summary>
        public void EnableEquipButton(bool value)
        {
            // Taboo is set to the inverse of value. Sprite 0 is shown when the button is off and
            // sprite 1 when it is on, and SetNativeSize resizes the image to the new sprite.
            equipButton.SetTaboo(!value);
            equipImage.sprite = !value ? equipSprites[0] : equipSprites[1];
            equipImage.SetNativeSize();
        }

        public void EquipButton()
        {
            int sequence = NoteManager.State.DeckSequence;
            var target = NoteManager.Data.GetUserDeck(sequence);
            int patternId = NoteManager.State.DetailPageId;
            var pattern = NoteManager.Data.GetUserDeckPattern(patternId);
            NoteManager.Front.Confirm.ShowEquip(target, pattern, EquipPageDate);
        }

        /// <summary>
        /// 装備の確認
        /// </summary>
        private void EquipPageDate(bool ok)
        {
            if (ok)
            {
                int sequence = NoteManager.State.DeckSequence;
                int id = NoteManager.State.DetailPageId;
                // Equipping leaves the pattern view as it is: it only flags ChangeUserDeck and
                // refreshes the deck scroll.
                NoteManager.Data.EquipUserDeckPattern(id, sequence);
                NoteManager.State.ChangeUserDeck = true;
                deckScroll.Refresh();
            }
        }

        /// <summary>
        /// ボタンの有効無効
        /// </summary>
        public void EnableClearButton(bool value)
        {
            clearButton.SetTaboo(!value);
            clearImage.sprite = !value ? clearSprites[0] : clearSprites[1];
            clearImage.SetNativeSize();
        }

        public void ClearButton()
        {
            int patternId = NoteManager.State.DetailPageId;
            var target = NoteManager.Data.GetUserDeckPattern(patternId);
            NoteManager.Front.Confirm.ShowClear(target, ClearPageData);
        }

        /// <summary>
        /// クリアの確認
        /// </summary>
        public void ClearPageData(bool ok)
        {
            if (ok)
            {
                int patternId = NoteManager.State.DetailPageId;
                // ClearUserDeckPattern returns the pattern to show, and that pattern goes through
                // a full Setup, as after a write.
                var target = NoteManager.Data.ClearUserDeckPattern(patternId);
                NoteManager.State.UpdatePageId = patternId;
                Setup(target);
            }
        }

        public void EditButton()
        {
            // Selecting the input starts the edit; the edited text comes back through InputText.
            titleInput.isSelected = true;
        }

        public void InputText()
        {
            // Newlines are removed, so "Team\nA" becomes "TeamA". The label is updated and
            // ChangePageName flags the rename.
            deckPattern.name = titleInput.value.Replace("\n", string.Empty);
            memoTitle.text = deckPattern.name;
            NoteManager.State.ChangePageName = true;
        }

        public void CloseButton()
        {
            // IsHide is set only once. The Close event is sent at once, but the object stays
            // active until Update sees the Hide state finish.
            if (!animator.GetBool("IsHide"))
            {
                animator.SetBool("IsHide", true);
            }

            NoteManager.State.SendEvent(Task.EventKey.Close);
        }

        /// <summary>
        /// パーツのセットアップ
        /// </summary>
        private void SetupPattern(Model.UserDeckPattern pattern)
        {
            // Queues the pattern's assets for loading. Partner.UpdateImage, polled from Update,
            // sets the images once they are ready.
            NoteManager.Asset.LoadDetailPatternQueue(pattern);

            // パターン名
            string name = pattern.name;
            titleInput.value = name;
            memoTitle.text = name;

            // パターン番号
            memoNumber.text = pattern.sequence.ToString();

            // 人数分
            UserWeapon uWeapon;
            UserJob uJob;
            // Once any slot lacks a job or a weapon, workCount becomes 1 and every later slot gets
            // EmptySetup. Example: slot 0 full, slot 1 without a weapon, slot 2 full gives Setup,
            // Setup, EmptySetup, because the flag is updated only after each slot is set up.
            int workCount = 0;
            for (int i = 0; i < partners.Length; i++)
            {
                uWeapon = null;
                // Slots past the end of the pattern's arrays get null, which counts as missing.
                if (i < pattern.user_weapons.Length)
                {
                    uWeapon = pattern.user_weapons[i];
                }

                uJob = null;
                if (i < pattern.user_jobs.Length)
                {
                    uJob = pattern.user_jobs[i];
                }

                if (workCount == 0)
                {
                    partners[i].Setup(uJob, uWeapon);
                }
                else
                {
                    partners[i].EmptySetup();
                }

                workCount |= (uJob == null || uWeapon == null) ? 1 : 0;
            }
        }

        private void Update()
        {
            if (deckPattern == null)
            {
                return;
            }

            // 人数分更新
            for (int i = 0; i < partners.Length; i++)
            {
                // Runs every frame; a partner whose images are already set returns at once.
                partners[i].UpdateImage();
            }

            deckScroll.UpdatePartnersImage();

            if (animator.isActiveAndEnabled && animator.GetBool("IsHide"))
            {
                info = animator.GetCurrentAnimatorStateInfo(0);
                // normalizedTime reaches 1 once the Hide clip has played through, and the whole
                // detail view is then turned off.
                if (info.IsName("Hide") && 1f <= info.normalizedTime)
                {
                    SetActive(false);
                }
            }
        }
    }
}
