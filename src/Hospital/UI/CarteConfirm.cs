/*
 * Shows a weapon's chart before it enters a dock and lets the player choose normal repair or
 * emerald-paid fast repair. Show fills the panel from the weapon and the repair estimate, then
 * selects the normal option. The two speed buttons switch State.HighSpeed and the cost that
 * SubmitBtn checks against UserManager.Emerald. Cancel and submit call the callback at once and
 * start the close animation, and Update hides the object when the Hide state finishes.
 */
using Nordatro;
using Nordatro.UI;
using Menu;
using Model;
using System;
using UnityEngine;
using UnityEngine.UI;
using Utage.UGUI;

namespace Hospital.UI
{
    public class CarteConfirm : MonoBehaviour
    {
        [SerializeField]
        Animator animator;
        [SerializeField]
        RawImage girlIcon;
        [SerializeField]
        Image rarityIcon;
        [SerializeField]
        Image atkRank;
        [SerializeField]
        Image defRank;
        [SerializeField]
        Image hpBar;
        [SerializeField]
        Image heartIcon;
        [SerializeField]
        Text repairTime;
        [SerializeField]
        Text repairCost;
        [SerializeField]
        Text weaponName;
        [SerializeField]
        Text karmaNumber;
        [SerializeField]
        UguiNovelText levelNumber;
        [SerializeField]
        UguiNovelText levelDenom;
        [SerializeField]
        UguiNovelText hpNumber;
        [SerializeField]
        UguiNovelText hpDenom;
        [SerializeField]
        UguiNovelText lpNumber;
        [SerializeField]
        UguiNovelText lpDenom;
        [SerializeField]
        RectTransform speedCheck;
        [SerializeField]
        Image speedYesButton;
        [SerializeField]
        Image speedNoButton;
        [SerializeField, Space(10)]
        Sprite[] speedLabelSprites;
        [SerializeField]
        Sprite[] heartSprites;
        //-------------------------------------------
        AnimatorStateInfo info;
        /// <summary>
        /// Formatted normal repair time, kept so SpeedNoBtn can restore it after SpeedYesBtn showed
        /// zero.
        /// </summary>
        string timeText;
        /// <summary>
        /// Fast-repair price taken from the estimate.
        /// </summary>
        int emerald;
        /// <summary>
        /// Price that SubmitBtn checks: the fast price while fast repair is selected, otherwise 0,
        /// which skips the check.
        /// </summary>
        int checkCost;
        Action<bool> onClose;

        void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            //---------------------------------
            if (info.IsName("Hide") && 1f <= info.normalizedTime)
            {   //退場完了
                SetActive(false);    //非表示にする
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(UserWeapon uWeapon, RepairConfirmResult repair, Action<bool> action)
        {
            SetActive(true);
            onClose = action;
            emerald = repair.speed_repair_emerald_cost;
            // repair_time is in seconds; 5400 gives a span of 1 hour 30 minutes.
            timeText = new TimeSpan(0, 0, repair.repair_time).ToStringView();
            // Every opening starts on the normal option, which also resets State.HighSpeed to
            // false.
            SpeedNoBtn();
            girlIcon.texture = HospitalManager.Asset.CarteWeapon.TryGetTexture();
            girlIcon.SetNativeSize();
            Weapon weapon = uWeapon.TryGetWeapon();
            weaponName.text = weapon.name;
            karmaNumber.text = uWeapon.mature.ToString();
            levelNumber.text = uWeapon.level.ToString();
            levelDenom.text = "/" + uWeapon.max_level;
            hpNumber.text = uWeapon.hp.ToString();
            hpDenom.text = "/" + uWeapon.max_hp;
            hpBar.fillAmount = uWeapon.HpRate();
            lpNumber.text = uWeapon.lp.ToString();
            lpDenom.text = "/" + uWeapon.max_lp;
            atkRank.sprite = IconAtlas.ParameterRank(uWeapon.attack_rank);
            atkRank.SetNativeSize();
            defRank.sprite = IconAtlas.ParameterRank(uWeapon.defense_rank);
            defRank.SetNativeSize();
            rarityIcon.sprite = IconAtlas.RarityIcon(weapon.rarity_code);
            rarityIcon.SetNativeSize();
            // Burning heart takes precedence over a plain heart when both flags are set.
            if (uWeapon.burning_heart)
            {
                heartIcon.sprite = heartSprites[2];
            }
            else if (uWeapon.heart)
            {
                heartIcon.sprite = heartSprites[1];
            }
            else
            {
                heartIcon.sprite = heartSprites[0];
            }
            heartIcon.SetNativeSize();
        }

        public void CancelBtn()
        {
            animator.SetBool("IsClose", true);
            // Cancelling clears the chosen weapon in State before the callback receives false.
            HospitalManager.State.UserWeaponId = 0;
            if (onClose != null) onClose(false);
        }

        public void SubmitBtn()
        {
            // With fast repair chosen and, for example, a price of 20 against 10 emeralds held,
            // the panel stays open and the shortage message is shown.
            if(0 < checkCost && UserManager.Emerald < checkCost)
            {
                SceneFront.TryShowConfirm("エメラルドが不足しています");
                return;
            }
            animator.SetBool("IsClose", true);
            if (onClose != null) onClose(true);
        }

        public void SpeedYesBtn()
        {
            HospitalManager.State.HighSpeed = true;
            checkCost = emerald;
            speedYesButton.sprite = speedLabelSprites[1];
            speedYesButton.SetNativeSize();
            speedNoButton.sprite = speedLabelSprites[2];
            speedNoButton.SetNativeSize();
            repairTime.text = "00:00:00";
            repairCost.text = emerald.ToString();
            // Moves the check mark onto the selected button.
            speedCheck.anchoredPosition = speedYesButton.rectTransform.anchoredPosition;
        }

        public void SpeedNoBtn()
        {
            HospitalManager.State.HighSpeed = false;
            checkCost = 0;
            speedYesButton.sprite = speedLabelSprites[0];
            speedYesButton.SetNativeSize();
            speedNoButton.sprite = speedLabelSprites[3];
            speedNoButton.SetNativeSize();
            repairTime.text = timeText;
            repairCost.text = "0";
            speedCheck.anchoredPosition = speedNoButton.rectTransform.anchoredPosition;
        }
    }
}
