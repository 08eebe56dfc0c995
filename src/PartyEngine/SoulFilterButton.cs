/*
 * Toggle button for one soul filter: each press flips its state, recolours its background and adds
 * or removes its filterType and buttonId in the scene's SoulSort. canSelect starts true and always
 * holds the opposite of the last shown state, so the first press selects and the next deselects.
 * After toggling, a button named "All" calls OtherFilterButtonClick(false) then
 * AllFilterButtonClick(true), while any other button calls AllFilterButtonClick(false).
 * ChangeSprite changes only the sprite and canSelect, leaving SoulSort's filter set untouched.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace PartyEngine
{
    public class SoulFilterButton : MonoBehaviour
    {
        [SerializeField]
        private System.Int32 buttonId;
		
        [SerializeField]
        private Image bgSprite;

        [SerializeField]
        private SoulSort.FilterType filterType;

        private Boolean canSelect = true;
		
        /// <summary>
        /// Gets the button identifier.
        /// </summary>
        public Int32 ButtonId
        {
            get { return this.buttonId; }
        }

        private void OnPress(Boolean isPress)
        {
            if (isPress)
            {
                // Passing canSelect selects when the button is currently off and deselects when it
                // is on.
                this.Select(this.canSelect);
                this.Click();
            }
        }

        public void Select(Boolean selected)
        {
            ChangeSprite(selected);

            if (selected) {
                Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulSort.SelectFilterType(filterType, buttonId);
            }
            else {
                Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulSort.RemoveFilterType(filterType, buttonId);
            }
        }

        public void ChangeSprite(Boolean selected)
        {
            this.bgSprite.sprite = selected ?
                Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulSort.FilterBgOnSprite :
                Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulSort.FilterBgOffSprite;
            this.canSelect = !selected;
        }
		
        private void Click()
        {
            // The branch depends on the GameObject's name, so renaming the All button in the scene
            // changes which calls run.
            switch (gameObject.name) {
                case "All":
                    Debug.Log("all click: "+canSelect);
                    Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulSort.OtherFilterButtonClick(false);
                    Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulSort.AllFilterButtonClick(true);
                    break;
                default:
                    Nordatro.SingletonMonoBehaviour<PartyScene>.Instance.SoulSort.AllFilterButtonClick(false);
                    break;
            }
        }
    }
}
