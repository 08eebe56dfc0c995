/*
 * Drives the special bonus overlay. It toggles the canvas together with its camera, shows or hides
 * the frame and background, and binds the two texture channels to the parts material. It fills its
 * fixed BonusItem slots from server data and fades a white mask with DOTween. It exposes the close
 * flag and close animation that ActionSpecialBonus polls, and hands out the DailyBonus, Billboard
 * and Information children used by other home actions.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Menu;
using Model;

namespace HomeEngine.UI {
    public class BonusCanvas : MonoBehaviour {

        [SerializeField]
        GameObject bonusCamera;
        [SerializeField]
        GameObject bonusFlame;
        [SerializeField]
        GameObject background;
        [SerializeField]
        UnityEngine.Material partsMaterial;
        [SerializeField]
        Animator animator;
        [SerializeField]
        Image flameImage;
        [SerializeField]
        Image titleImage;
        [SerializeField]
        Image whiteMask;
        [SerializeField]
        BonusItem[] bonusItems;
        [SerializeField]
        DailyBonus daily;
        [SerializeField]
        Billboard billboard;
        [SerializeField]
        Information information;

        public BonusItem[] BonusItems {
            get { return bonusItems; }
        }

        /// <summary>
        /// Login bonus campaign sheets (ActionDailyBonus).
        /// </summary>
        public DailyBonus Daily {
            get { return daily; }
        }

        /// <summary>
        /// Banner list (ActionBanner).
        /// </summary>
        public Billboard Billboard {
            get { return billboard; }
        }

        /// <summary>
        /// News list (ActionInformation).
        /// </summary>
        public Information Information {
            get { return information; }
        }

        /// <summary>
        /// The caller sets this to false before waiting; only OnClose sets it to true.
        /// </summary>
        public bool IsClose { get; set; }

        /// <summary>
        /// Writes into the serialized material itself, so every renderer that uses partsMaterial
        /// picks up these textures.
        /// </summary>
        public void SetTexture(Texture luminance, Texture chrominance) {
            partsMaterial.SetTexture("_TexY", luminance);
            partsMaterial.SetTexture("_TexCgACo", chrominance);
        }

        public void SetActive(bool value) {
            gameObject.SetActive(value);
            bonusCamera.SetActive(value);
        }

        public void ShowBonus(bool value) {
            bonusFlame.SetActive(value);
            background.SetActive(value);
        }
        
        public void Setup(DailyLoginBonusGroupList bonusData) {
            var bonusGroup = bonusData.daily_login_bonus_groups;
            var asset = HomeScene.State.Asset;
            // Sprites are looked up by name in HomeScene.State.Asset, so the special bonus assets
            // must already be loaded, as ActionSpecialBonus ensures before calling this.
            flameImage.sprite = asset.BonusParts("bg_special_bonus_mini");
            titleImage.sprite = asset.BonusParts("title_special_bonus");
            titleImage.SetNativeSize();

            // Slots beyond the group count are hidden, and groups beyond the slot count are
            // ignored; for example, 4 slots and 3 groups give slots 0–2 the numbers 1–3 and hide
            // slot 3.
            for (int i = 0; i < bonusItems.Length; i++) {
                if (i < bonusGroup.Length) {
                    bonusItems[i].SetActive(true);
                    bonusItems[i].Setup(i + 1, bonusGroup[i]);
                }
                else {
                    bonusItems[i].SetActive(false);
                }
            }
        }

        public Tween ShowWhiteMask(float time, float delay = 0f) {
            // Starts from transparent white on every call, so the fade always begins at alpha 0
            // rather than at the last alpha.
            var color = Color.white;
            color.a = 0f;
            whiteMask.color = color;
            whiteMask.gameObject.SetActive(true);
            var tween = whiteMask.DOFade(1f, time);
            if (0f < delay) {
                tween.SetDelay(delay);
            }
            return tween;
        }

        public Tween HideWhiteMask(float time, float delay = 0f) {
            // The mask object is disabled only after it has fully faded.
            var tween = whiteMask.DOFade(0f, time).OnComplete(() => whiteMask.gameObject.SetActive(false));
            if (0f < delay) {
                tween.SetDelay(delay);
            }
            return tween;
        }

        public void OnClose() {
            IsClose = true;
        }

        public void PlayCloseAnimation() {
            animator.Play("Hide");
        }

        public bool IsCloseAnimation() {
            var state = animator.GetCurrentAnimatorStateInfo(0);
            // True only while Hide is in its first loop; it is false until the Animator enters
            // Hide, so callers should wait a frame after PlayCloseAnimation.
            return state.IsName("Hide") && state.normalizedTime < 1f;
        }
    }
}
