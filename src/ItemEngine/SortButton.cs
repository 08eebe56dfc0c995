/*
 * Sort option button whose look reflects its selection. Select swaps the label and background
 * sprites, taking the background pair from the scene's WeaponSort, and sets CanSelect to false
 * while selected. A press reports the button to WeaponSort.SortButtonClick.
 */
using Nordatro;
using NodeCanvas.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace ItemEngine
{
    /// <summary>
    /// スプライト変更
    /// </summary>
    public class SortButton : MonoBehaviour
    {
        [SerializeField] private Image labelSprite;
        [SerializeField] private Image bgSprite;
        [SerializeField] private Sprite onSprite;
        [SerializeField] private Sprite offSprite;
        private bool canSelect;
        private WeaponSort _manager;

        public bool CanSelect
        {
            get { return canSelect; }
        }

        /// <summary>
        /// Follows NGUI's OnPress signature and acts only on press-down, fetching the current
        /// WeaponSort before clicking.
        /// </summary>
        private void OnPress(bool isPress)
        {
            if (isPress)
            {
                _manager = SingletonMonoBehaviour<ItemScene>.Instance.Sort;
                 Click();
            }
        }

        public void Select(bool selected)
        {
            _manager = SingletonMonoBehaviour<ItemScene>.Instance.Sort;
            labelSprite.sprite = selected ? onSprite : offSprite;
            bgSprite.sprite = selected ? _manager.SortBgOnSprite : _manager.SortBgOffSprite;
            canSelect = !selected;
        }

        private void Click()
        {
            _manager.SortButtonClick(this, true);
        }
    }
}
