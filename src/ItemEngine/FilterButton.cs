/*
 * A filter toggle that flips its selected state on each press, swaps its background sprite and
 * reports the change to the scene's WeaponSort, which also coordinates it with the "All" button.
 */
using UnityEngine;
using Nordatro;

namespace ItemEngine
{
    public class FilterButton : MonoBehaviour {

        [SerializeField]
        private UnityEngine.UI.Image bgSprite;

        private bool canSelect;

        private WeaponSort _manager;

        /// <summary>
        /// canSelect starts false, so unless Select was called earlier, the first press deselects:
        /// Select(false) shows the off sprite and sets canSelect to true.
        /// </summary>
        private void OnPress(bool isPress)
        {
            if (isPress) {
                Select (canSelect);
                Click ();
            }
        }

        public void Select(bool selected)
        {

            _manager = SingletonMonoBehaviour<ItemScene>.Instance.Sort;
            bgSprite.sprite = selected ? _manager.FilterBgOnSprite : _manager.FilterBgOffSprite;
            _manager.SelectFilterType (gameObject.name, this, selected);
            canSelect = !selected;
        }

        /// <summary>
        /// _manager is set by Select, which OnPress always calls just before this.
        /// </summary>
        private void Click()
        {
            switch (gameObject.name) {
                case "All":
                    
                    _manager.OtherFilterButtonClick (!canSelect);
                    break;
                default:
                    _manager.AllFilterButtonClick (false);
                    break;
            }
        }
    }
}
