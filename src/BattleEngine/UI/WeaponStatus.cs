/*
 * Shows one party weapon's state on the result screen and plays its small reveals. Setup activates
 * the panel and fills the image, rarity, name, level and HP text from the player's weapon data. It
 * also stores the HP rate, MVP flag and skill-up flag, and leaves the HP bar empty and the MVP and
 * blaze icons hidden. ShowMVP, ShowBlazeUP and UpdateHP read those stored values, so they must run
 * after Setup.
 */
namespace BattleEngine.UI
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    using Nordatro;
    using Nordatro.UI;

    public class WeaponStatus : MonoBehaviour
    {
        [SerializeField]
        private Animator mvpIcon = null;

        [SerializeField]
        private Animator blazeIcon = null;

        /// <summary>
        /// 武器画像.
        /// </summary>
        [SerializeField]
        private RawImage faceImage = null;

        /// <summary>
        /// レアリティ画像.
        /// </summary>
        [SerializeField]
        private Image rarity = null;

        /// <summary>
        /// HPバー.
        /// </summary>
        [SerializeField]
        private Image hpBar = null;

        [SerializeField]
        private Text weaponName = null;

        [SerializeField]
        private Text levelText = null;

        [SerializeField]
        private Text hpText = null;

        /// <summary>
        /// HPの割合.
        /// </summary>
        private float hpRate = 0;

        /// <summary>
        /// Set in Setup and read by ShowMVP, which shows the icon only when this is true.
        /// </summary>
        private bool isMvp = false;

        /// <summary>
        /// Copied from the player's SkillUp flag in Setup. ShowBlazeUP does nothing while it is
        /// false.
        /// </summary>
        private bool isBlazeUP = false;

        public bool IsActive
        {
            get { return this.gameObject.activeSelf; }
        }

        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        public void Setup(ResultPlayer resultPlayer)
        {
            this.SetActive(true);

            Weapon data = resultPlayer.Battle.Data.Weapon;

            this.hpRate = data.Data.HpRate;
            this.isMvp = resultPlayer.IsMvp;
            this.isBlazeUP = resultPlayer.SkillUp;

            this.mvpIcon.gameObject.SetActive(false);
            this.blazeIcon.gameObject.SetActive(false);

            Texture2D icon = null;

            // A broken weapon shows its damaged artwork instead of the standing one.
            if (data.Data.IsBreak == true)
            {
                icon = BattleManager.Asset.WeaponDamageM1((int)data.Data.WeaponId);
            }
            else
            {
                icon = BattleManager.Asset.WeaponStandM1((int)data.Data.WeaponId);
            }

            this.faceImage.enabled = true;
            this.faceImage.texture = icon;
            this.faceImage.SetNativeSize();

            this.rarity.sprite = IconAtlas.RarityIcon(data.Data.RarityCode);
            this.rarity.SetNativeSize();

            this.weaponName.text = data.Data.Name;
            this.levelText.text = data.Data.Level.ToString();
            // The text reads current over maximum HP, for example 45/120. The bar stays at zero
            // until UpdateHP fills it.
            this.hpText.text = data.Data.Hp + "/" + data.Data.HpMax;
            this.hpBar.fillAmount = 0f;
        }

        public void ShowMVP()
        {
            if (this.isMvp)
            {
                this.mvpIcon.gameObject.SetActive(true);
            }
        }

        public IEnumerator ShowBlazeUP()
        {
            if (this.isBlazeUP)
            {
                this.blazeIcon.gameObject.SetActive(true);

                while (true)
                {
                    // A frame is yielded before the first check, so the state is read only after
                    // the icon has been active for a frame. The loop ends when the current state,
                    // whatever its name, reaches normalized time 1.
                    yield return null;

                    AnimatorStateInfo info = this.blazeIcon.GetCurrentAnimatorStateInfo(0);

                    if (1f <= info.normalizedTime)
                    {
                        break;
                    }
                }
            }
        }

        public IEnumerator UpdateHP()
        {
            // Fills the bar from its current amount to the stored HP rate over 0.5 s. With a rate
            // of 0.375, the bar ends three eighths full. The coroutine returns once the tween
            // stops playing.
            Tween tween = DOTween.To(() => this.hpBar.fillAmount, valeu =>
            {
                this.hpBar.fillAmount = valeu;
            }, this.hpRate, 0.5f);

            while (tween.IsPlaying() == true)
            {
                yield return null;
            }
        }
    }
}
