/*
 * Shows a detail panel for a weapon score bonus: up to three condition icons (weapon type,
 * element, rarity), a joining badge when more than one condition applies, and the long
 * description. Close only sets the animator's IsClose flag. Update then waits for the Hide state
 * to play through and deactivates the object itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
    public class BonusDetail : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Text description;

        [SerializeField]
        private Image bonusBase;
        [SerializeField]
        private Image[] bonusIcons;
        [SerializeField]
        private Sprite[] bonusSprites;

        private AnimatorStateInfo info;

        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && 1f <= info.normalizedTime)
            {
                SetActive(false);
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(Model.WeaponScoreBonus bonus)
        {
            SetActive(true);

            foreach (var icon in bonusIcons)
            {
                // Slots are reused between bonuses, so all are hidden before the present
                // conditions are placed.
                icon.transform.parent.gameObject.SetActive(false);
            }

            {
                // 表示アイコンを設定、数を取得
                var index = 0;
                // Conditions fill slots in order and skip any id of zero or less; a later
                // condition is dropped if the slots run out. For example, weapon_type_id 3,
                // element_id 0 and rarity 5 put the weapon icon in slot 0 and the rarity icon in
                // slot 1, leaving index at 2.
                if (index < bonusIcons.Length && 0 < bonus.weapon_type_id)
                {
                    bonusIcons[index].transform.parent.gameObject.SetActive(true);
                    bonusIcons[index].sprite = Nordatro.UI.IconAtlas.WeaponTypeLargeIcon(bonus.weapon_type_id);
                    index++;
                }

                if (index < bonusIcons.Length && 0 < bonus.element_id)
                {
                    bonusIcons[index].transform.parent.gameObject.SetActive(true);
                    bonusIcons[index].sprite = Nordatro.UI.IconAtlas.ElementLargeIcon(bonus.element_id);
                    index++;
                }

                if (index < bonusIcons.Length && 0 < bonus.rarity)
                {
                    bonusIcons[index].transform.parent.gameObject.SetActive(true);
                    bonusIcons[index].sprite = Nordatro.UI.IconAtlas.RarityIcon(bonus.rarity);
                    index++;
                }

                // The badge appears only for two or more icons. A bonus_type of "and", in any
                // letter case, selects sprite 1; anything else selects sprite 0.
                bonusBase.enabled = 1 < index;
                if (bonusBase.enabled)
                {
                    if (string.Compare(bonus.bonus_type, "and", true) == 0)
                    {
                        bonusBase.sprite = bonusSprites[1];
                    }
                    else
                    {
                        bonusBase.sprite = bonusSprites[0];
                    }

                    bonusBase.SetNativeSize();
                }

                description.text = bonus.long_description;
            }
        }

        public void Close()
        {
            animator.SetBool("IsClose", true);
        }
    }
}
