/*
 * Filter menu for the item screen. Each category handler sets the header text and replaces
 * IconUi.ItemList with a new list filtered by item type from the full ItemListCache. It then
 * rebuilds the visible list through MakeItems and closes the menu. The four category filters split
 * the cache without overlap: Evolve, the three key types, Plate with Blueprint, and everything
 * else; OnAll copies the whole cache.
 */
using System.Linq;
using Nordatro;
using UnityEngine;

namespace ItemEngine
{
    public class ItemSort : MonoBehaviour
    {
        [SerializeField] private Animator _animator;

        /// <summary>
        /// Drives the menu's show and hide animation through the IsShow animator bool.
        /// </summary>
        public void TweenEnable(bool value)
        {
            _animator.SetBool("IsShow", value);
        }

        public void OnReinforceRecipe()
        {
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetHeaderText("改造素材");
            // ToList builds a new list, but its entries are the same UserItem objects as the
            // cache, so quantity changes made through the cache also show in the filtered list.
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemList =
                SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemListCache.user_items
                    .Where((v, i) => v.item.type == "Item::Evolve").ToList();

            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.MakeItems();
            Close();
        }

        public void OnKey()
        {
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetHeaderText("鍵");
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemList = 
                SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemListCache.user_items
                    .Where((v, i) => v.item.type == "Item::LimitBreak"
                                                || v.item.type == "Item::ArtsLevelUp"
                                                || v.item.type == "Item::LevelUp").ToList();
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.MakeItems();
            Close();
        }

        public void OnBlueprint()
        {
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetHeaderText("設計図");
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemList =
                SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemListCache.user_items
                    .Where((v, i) => v.item.type == "Item::Plate" || v.item.type == "Item::Blueprint").ToList();

            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.MakeItems();
            Close();
        }

        public void OnEtc()
        {
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetHeaderText("その他");
            // Excludes exactly the six types that the other category handlers select, so any other
            // type string lands here.
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemList =
                SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemListCache.user_items
                    .Where((v, i) => v.item.type != "Item::Plate"
                                     && v.item.type != "Item::Blueprint"
                                     && v.item.type != "Item::LimitBreak"
                                     && v.item.type != "Item::LevelUp"
                                     && v.item.type != "Item::ArtsLevelUp"
                                     && v.item.type != "Item::Evolve").ToList();
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.MakeItems();
            Close();
        }

        public void OnAll()
        {
            SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetHeaderText("アイテム一覧");
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemList =
                SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemListCache.user_items.ToList();

            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.MakeItems();
            Close();   
        }
        public void OnCloseButton()
        {
            Close();
        }
        /// <summary>
        /// Clears the IsShow animator bool and then deactivates the menu; every filter handler ends
        /// here.
        /// </summary>
        private void Close()
        {
            TweenEnable(false);
            gameObject.SetActive(false);
        }
    }
}
