/*
 * Toggles a named filter button on press: Select swaps its background sprite and reports the
 * choice to the scene's ReinforceSort, then Click calls OtherFilterButtonClick(false) for "All" or
 * AllFilterButtonClick(false) for any other button.
 */
namespace ReinforceEngine
{
    using UnityEngine;
    using Nordatro;
    
    public class FilterButton : MonoBehaviour
    {
        #region Private Variables

        /// <summary>
        /// True while the button is unselected, so the next press selects it; it stays false until
        /// Select first runs, so a press before that passes false.
        /// </summary>
        private bool canSelect = false;
        private ReinforceSort _manager;

        #endregion

        #region Public Methods

        public void Select(bool selected)
        {
            this._manager = SingletonMonoBehaviour<ReinforceSceneManager>.Instance.Sort;
            transform.GetComponentInChildren<UI2DSprite>().sprite2D = selected ? this._manager.FilterBgOnSprite: this._manager.FilterBgOffSprite;
            this._manager.SelectFilterType(this.gameObject.name, this, selected);
            canSelect = !selected;
        }
        
        #endregion

        #region Private Methods

        private void Click()
        {
            switch(this.gameObject.name)
            {
                case "All":
                    this._manager.OtherFilterButtonClick(false);
                    break;
                default:
                    this._manager.AllFilterButtonClick(false);
                    break;
            }
        }

        private void OnPress(bool isPress)
        {
            if (isPress) {
                this.Select(canSelect);
                this.Click();
            }
        }

        #endregion
    }
}
