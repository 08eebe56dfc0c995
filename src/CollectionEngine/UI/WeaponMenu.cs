/*
 * Menu for the weapon collection's sort and element buttons. Each time it is shown, every button
 * image loads its sprite from the menu atlas by its object name. A button handler records its
 * SortType only while sortType is still None. OnClose then passes that choice to the weapon list's
 * SetSortFilter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CollectionEngine.UI
{
    //! 武器図鑑のメニューに関するクラス
    public class WeaponMenu : SortMenu
    {
        //! ソートボタン
        [SerializeField]
        private Image[] sortButtons;

        //! アクティブにしてメニューSetupできるように
        public override void SetActive( bool value )
        {
            // The base runs first, then Setup refreshes the sprites every time the menu is shown.
            base.SetActive(value);
            if( value )
            {
                Setup();//!< メニューを表示するなら
            }
        }

        public void Setup()
        {
            var atlas = CollectionScene.Manager.MenuButtonAtlas;
            foreach( var object_image in sortButtons)
            {// メニューの画像
                // The object name of each Image must match a sprite name in the atlas.
                object_image.sprite = atlas.FindSprite(object_image.name);
                // Resizes the Image to the sprite's own pixel size.
                object_image.SetNativeSize();
            }
        }

        //! 属性ボタン 閉じる
        public void CloseButton()
        {
            // Close is passed on too, and SetSortFilter ignores it.
            if (SortType.None == sortType)
            {
                sortType = SortType.Close;
            }
        }
        //! 属性ボタン 炎
        public void FireButton()
        {
            if (SortType.None == sortType)
            {
                sortType = SortType.Fire;
            }
        }
        //! 属性ボタン 水
        public void WaterButton()
        {
            if (SortType.None == sortType)
            {
                sortType = SortType.Water;
            }
        }
        //! 属性ボタン 風
        public void WindButton()
        {
            if (SortType.None == sortType)
            {
                sortType = SortType.Wind;
            }
        }
        //! 属性ボタン 闇
        public void DarkButton()
        {
            if (SortType.None == sortType)
            {
                sortType = SortType.Dark;
            }
        }
        //! 属性ボタン 光
        public void BrightButton()
        {
            if (SortType.None == sortType)
            {
                sortType = SortType.Bright;
            }
        }
        //! 属性ボタン 全て
        public void NumberButton()
        {
            if (SortType.None == sortType)
            {
                sortType = SortType.Number;
            }
        }

        protected override void OnClose()
        {
            // The list changes only here, when the menu closes, not when a button is pressed.
            CollectionScene.Scroll.Weapon.SetSortFilter(sortType);
        }
    }
}
