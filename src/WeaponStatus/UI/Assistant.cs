/*
 * A pop-up list of weapon buttons for choosing a weapon. Show fills the buttons from StatusManager
 * data in id order, cloning the first button when there are more weapons than buttons, and stores
 * a callback. Selecting a button or closing sets the animator's IsClose flag and calls that
 * callback once, with the weapon or with null. Update deactivates the object after the Hide state
 * has played through.
 */
using System;
using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Global.UI;
using System.Linq;

namespace WeaponStatus.UI
{
    public class Assistant : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private RectTransform flame;
        [SerializeField] private List<AssistantButton> buttons;
        private Action<Weapon> onClose;

        private AnimatorStateInfo info;
        private void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && 1 <= info.normalizedTime)
            {
                SetActive(false);
            }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(Action<Weapon> action)
        {
            SetActive(true);
            onClose = action;

            var uWeapon = StatusManager.Data.UserWeapon;
            var weapons = StatusManager.Data.Weapons;
            // max covers both lists, so extra buttons are hidden and missing ones are created;
            // e.g. 7 weapons and 5 buttons clone 2 more.
            int max = Mathf.Max(weapons.Length, buttons.Count);
            weapons = (from w in weapons orderby w.id select w).ToArray();
            for (int i = 0; i < max; ++i)
            {
                if (buttons.Count <= i)
                {
                    var newButton = Instantiate(buttons[0]);
                    buttons.Add(newButton);
                    var transform = newButton.transform;
                    transform.SetParent(flame);
                    transform.localScale = Vector3.one;
                }

                if (i < weapons.Length && weapons[i].displayable)
                {
                    // A weapon whose id is above the user's weapon_id is passed as taboo.
                    bool taboo = weapons[i].id > uWeapon.weapon_id;
                    buttons[i].SetActive(true);
                    buttons[i].Set(weapons[i], taboo);
                }
                else
                {
                    buttons[i].SetActive(false);
                }
            }
        }

        public void OnSelect(AssistantButton button)
        {
            // Checking IsClose first means the callback fires only once until the flag is cleared,
            // even if there is a second tap during the close animation.
            if (!animator.GetBool("IsClose"))
            {
                animator.SetBool("IsClose", true);
                onClose(button.Weapon);
            }
        }

        public void OnClose()
        {
            if (!animator.GetBool("IsClose"))
            {
                animator.SetBool("IsClose", true);
                onClose(null);
            }
        }
    }
}
