/*
 * Shows one sub button for each entry in the event's menu list. It reuses the serialized buttons
 * and clones the first one when there are too few. Buttons past the entry count stay hidden, so a
 * later Setup with fewer entries keeps the extra clones in the list but inactive.
 */
using Nordatro;
using Model;
using System.Collections.Generic;
using UnityEngine;

namespace EventVenue.UI
{
    public class SubMenu : MonoBehaviour
    {
        #region member

        [SerializeField]
        private List<SubButton> buttons;

        #endregion member

        #region public method

        public void Setup(EventTop data)
        {
            // Hides every button first, so buttons left over from an earlier, longer menu list do
            // not stay visible.
            foreach(var item in buttons)
            {
                item.SetActive(false);
            }

            var count = data.event_menus.Length;
            for(var i = 0; i < count; i++)
            {
                SubButton button = null;
                // Clones are made from buttons[0], so at least one serialized button must exist.
                // For example, 2 buttons and 4 menu entries clone twice and grow the list to 4.
                if(buttons.Count <= i)
                {
                    // ボタンが足りなければコピーで追加
                    button = Instantiate<SubButton>(buttons[0]);
                    buttons.Add(button);

                    // Parents the clone under this object, then resets its scale and local
                    // position so it lays out like the original buttons.
                    Transform trans = button.transform;
                    trans.SetParent(transform);
                    trans.localScale = Vector3.one;
                    trans.localPosition = Vector3.zero;
                }
                else
                {
                    button = buttons[i];
                }

                button.SetActive(true);
                button.Setup(data.event_menus[i]);
            }
        }

        #endregion  public method
    }
}
