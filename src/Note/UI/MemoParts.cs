/*
 * One reusable cell of the memo list. It shows a deck pattern's number, title, button states and
 * job and weapon icons, or an add entry when there is no pattern. The scroll calls UpdateItem with
 * a position in SortPatternIds, and Setup stores the pattern id and queues its assets.
 * UpdatePartnerImage, called again each frame by Page, fills in icons as their textures become
 * available and fades them in. Clear, write and equip go through a confirm dialog and then only
 * record the id in NoteManager.State and send an event; adding a pattern first checks the diamond
 * cost.
 */
using DG.Tweening;
using Global.UI;
using Nordatro;
using Model;
using UnityEngine;

namespace Note.UI
{
    public class MemoParts : MonoBehaviour, IReuseItem
    {

        [SerializeField]
        private GameObject memoObject;

        [SerializeField]
        private GameObject addObject;

        [SerializeField]
        private UnityEngine.UI.Text memoNumber;

        [SerializeField]
        private UnityEngine.UI.Text memoTitle;

        [SerializeField]
        private UnityEngine.UI.Image clearImage;

        [SerializeField]
        private UnityEngine.UI.Image equipImage;

        [SerializeField]
        private UnityEngine.UI.RawImage[] jobImages;

        [SerializeField]
        private UnityEngine.UI.RawImage[] weaponImages;

        [SerializeField]
        private ButtonEvent clearButton;

        [SerializeField]
        private ButtonEvent equipButton;

        [SerializeField]
        private Sprite[] equipSprites;

        [SerializeField]
        private Sprite[] clearSprites;

        /// <summary>
        /// デッキパターンのid
        /// </summary>
        private int id;

        /// <summary>
        /// Set once every icon that should appear has its texture. Setup resets it so that polling
        /// starts again.
        /// </summary>
        private bool finished;
        /// <summary>
        /// One fade tween per icon slot. Each is kept alive between uses and killed in OnDestroy.
        /// </summary>
        private Tween[] jobTweens = new Tween[3];
        private Tween[] weaponTweens = new Tween[3];

        public void UpdateItem(int count)
        {
            int[] index = NoteManager.Data.SortPatternIds;
            // Positions past the sorted ids pass -1. Page makes one extra item while the pattern
            // maximum isn't reached, and a null lookup turns that cell into the add entry.
            if (count < index.Length)
            {
                Setup(index[count]);
            }
            else
            {
                Setup(-1);
            }
        }

        private void Setup(int patternId)
        {
            var pattern = NoteManager.Data.GetUserDeckPattern(patternId);
            if (pattern == null)
            {
                // With no pattern the id is reset to 0, and the buttons and icons are left as they
                // were.
                id = 0;
                memoObject.SetActive(false);
                addObject.SetActive(true);
                return;
            }

            id = patternId;
            memoObject.SetActive(true);
            addObject.SetActive(false);

            memoNumber.text = pattern.sequence.ToString();
            memoTitle.text = pattern.name;

            int sequence = NoteManager.State.DeckSequence;
            var target = NoteManager.Data.GetUserDeck(sequence);
            EnableEquipButton(target.IsEdit() && pattern.IsEquip());
            EnableClearButton(!pattern.IsWeaponEmpty());

            // Icons are hidden first, so the loading loop treats every slot as still to fill. This
            // matters when the cell is reused for another pattern.
            foreach (var image in jobImages)
            {
                image.enabled = false;
            }

            foreach (var image in weaponImages)
            {
                image.enabled = false;
            }

            NoteManager.Asset.LoadListPatternQueue(pattern);
            finished = false;
            // The first pass does not fade; icons that arrive on later frames fade in.
            UpdatePartnerImage(false);
        }

        public void UpdatePartnerImage(bool tween = true)
        {
            // Also skipped while the cell's object is inactive, so hidden cells make no lookups.
            if (finished || !gameObject.activeSelf || id == 0)
            {
                return;
            }

            var asset = NoteManager.Asset;

            // The cell is assumed done unless some icon's texture is still null. A null texture
            // clears the flag, so the next frame tries again.
            finished = true;
            var deck = NoteManager.Data.GetUserDeckPattern(id);

            for (int i = 0; i < deck.user_jobs.Length; i++)
            {
                // jobImages and weaponImages are indexed like the pattern's arrays, so they need
                // at least as many entries. Icons already shown are not set again.
                if (!jobImages[i].enabled && deck.user_jobs[i] != null)
                {
                    jobImages[i].texture = asset.GetJobCircle(deck.user_jobs[i]);
                    if (jobImages[i].texture != null)
                    {
                        jobImages[i].enabled = true;
                        jobImages[i].SetNativeSize();

                        if (tween)
                        {
                            TweenImage(i, jobImages, jobTweens);
                        }
                    }
                    else
                    {
                        finished = false;
                    }
                }
            }

            for (int i = 0; i < deck.user_weapons.Length; i++)
            {
                if (!weaponImages[i].enabled && deck.user_weapons[i] != null)
                {
                    weaponImages[i].texture = asset.GetWeaponSmall(deck.user_weapons[i]);
                    if (weaponImages[i].texture != null)
                    {
                        weaponImages[i].enabled = true;
                        weaponImages[i].SetNativeSize();

                        if (tween)
                        {
                            TweenImage(i, weaponImages, weaponTweens);
                        }
                    }
                    else
                    {
                        finished = false;
                    }
                }
            }
        }

        private void TweenImage(int index, UnityEngine.UI.RawImage[] images, Tween[] tweens)
        {
            if (tweens.Length < index)
            {
                System.Array.Resize(ref tweens, index + 1);
            }

            // Alpha is set to 0 and fades to 1 over 0.3 seconds. The tween is built once with
            // auto-kill off and restarted on later calls, so each slot reuses a single tween.
            images[index].color = new Color(1f, 1f, 1f, 0f);

            if (tweens[index] == null)
            {
                tweens[index] = images[index].DOFade(1f, 0.3f).SetAutoKill(false);
            }
            else
            {
                tweens[index].Restart(true);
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
            // The dialog gets the pattern for this cell's own id, not for DetailPageId.
            var target = NoteManager.Data.GetUserDeckPattern(id);
            NoteManager.Front.Confirm.ShowClear(target, ClearPageData);
        }

        /// <summary>
        /// クリアの確認
        /// </summary>
        private void ClearPageData(bool ok)
        {
            if (ok)
            {
                // The change is not made here: the id is stored in UpdatePageId and the Clear
                // event is sent for the state side to act on.
                NoteManager.State.UpdatePageId = id;
                NoteManager.State.SendEvent(Task.EventKey.Clear);
            }
        }

        public void WriteButton()
        {
            int sequence = NoteManager.State.DeckSequence;
            var target = NoteManager.Data.GetUserDeck(sequence);
            var pattern = NoteManager.Data.GetUserDeckPattern(id);
            NoteManager.Front.Confirm.ShowWrite(pattern, target, WritePageDate);
        }

        /// <summary>
        /// 書き込みの確認
        /// </summary>
        private void WritePageDate(bool ok)
        {
            if (ok)
            {
                NoteManager.State.UpdatePageId = id;
                NoteManager.State.SendEvent(Task.EventKey.Write);
            }
        }

        /// <summary>
        /// 装備のボタン表示切り替え
        /// </summary>
        public void EnableEquipButton(bool value)
        {
            equipButton.SetTaboo(!value);
            equipImage.sprite = !value ? equipSprites[0] : equipSprites[1];
            equipImage.SetNativeSize();
        }

        public void EquipButton()
        {
            int sequence = NoteManager.State.DeckSequence;
            var target = NoteManager.Data.GetUserDeck(sequence);
            var pattern = NoteManager.Data.GetUserDeckPattern(id);
            NoteManager.Front.Confirm.ShowEquip(target, pattern, EquipPageDate);
        }

        /// <summary>
        /// 装備の確認
        /// </summary>
        private void EquipPageDate(bool ok)
        {
            if (ok)
            {
                NoteManager.State.UpdatePageId = id;
                NoteManager.State.SendEvent(Task.EventKey.Equip);
            }
        }

        public void DetailButton()
        {
            // Opening a cell only stores its id as DetailPageId, which MemoDetail's buttons then
            // read.
            NoteManager.State.DetailPageId = id;
        }

        public void AdditionButton()
        {
            int cost = NoteManager.Data.DeckPatternCost;
            // A new pattern is offered only when the diamonds cover DeckPatternCost. For example,
            // with a cost of 50, 50 diamonds is enough, while 49 shows the shortage dialog
            // instead.
            if (cost <= Menu.UserManager.Diamond)
            {
                int sequence = NoteManager.Data.NextDeckPatternSequence();
                // The confirm dialog shows the sequence number that the new pattern will get.
                NoteManager.Front.Confirm.ShowAddition(cost, sequence, AdditionPage);
            }
            else
            {
                NoteManager.Front.Confirm.ShowDiamondShort(DiamondShort);
            }
        }

        /// <summary>
        /// 追加の確認
        /// </summary>
        private void AdditionPage(bool ok)
        {
            if (ok)
            {
                NoteManager.State.SendEvent(Task.EventKey.Addition);
            }
        }

        private void DiamondShort(bool ok)
        {
            if (ok)
            {
                // Accepting the shortage dialog sends the scene event for the diamond shop.
                SceneManager.TrySendEvent(SceneSendKey.DiamondShop);
            }
        }

        private void OnDestroy()
        {
            // The tweens were built with auto-kill off, so they have to be killed here.
            for (int i = 0; i < jobTweens.Length; i++)
            {
                if (jobTweens[i] != null)
                {
                    jobTweens[i].Kill();
                    jobTweens[i] = null;
                }
            }

            for (int i = 0; i < weaponTweens.Length; i++)
            {
                if (weaponTweens[i] != null)
                {
                    weaponTweens[i].Kill();
                    weaponTweens[i] = null;
                }
            }
        }
    }
}
