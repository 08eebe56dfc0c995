/*
 * Toggles one weapon-sort filter button. A press flips its selected state, swaps its background
 * sprite and reports the change to the scene's WeaponSort. It then tells WeaponSort how the "All"
 * button and the other filters relate.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PartyEngine
{
    public class FilterButton : MonoBehaviour {
        [SerializeField]
        private Image bgSprite = null;

        /// <summary>
        /// Holds the opposite of the last value passed to Select, so each press applies the other
        /// state. It starts false, so a press before any Select call deselects.
        /// </summary>
        bool canSelect;
        WeaponSort _manager;

        void OnPress( bool isPress )
        {
            if( isPress )
            {
                Select( canSelect );
                Click();
            }
        }

        public void Select( bool selected )
        {
            _manager = PartyScene.Instance.WeaponSort;
            bgSprite.sprite = selected ? _manager.FilterBgOnSprite : _manager.FilterBgOffSprite;
            _manager.SelectFilterType( this.gameObject.name, this, selected );
            canSelect = !selected;
        }

        void Click()
        {
            switch( this.gameObject.name )
            {
                case "All":
                    _manager.OtherFilterButtonClick( !canSelect );
                    break;
                default:
                    _manager.AllFilterButtonClick( false );
                    break;
            }
        }
    }
}
