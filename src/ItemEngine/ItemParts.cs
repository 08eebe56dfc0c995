/*
 * Icon cell of the item grid, with the same Click handling as the list-view row. Setup colours the
 * icon, count and button from the item's consumable flag, its recipe and the owned count. When the
 * icon view is not in generate mode, it then disables recipe items regardless. UpdateItem refills
 * the reused cell from the scene's ItemList at the given index.
 */
using AssetLoad;
using Global.UI;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace ItemEngine
{
    public class ItemParts : MonoBehaviour,IReuseItem
    {
        [SerializeField] private Image iconImage;
        [SerializeField] private Text itemCount;
        [SerializeField] private UIDragScrollView dragView;
        [SerializeField] private ButtonEvent button;

        private UserItem _userItem;
        private Model.Item _item;

        public void Setup(UserItem userItem)
        {
            _userItem = userItem;
            _item = MasterData.GetItem(_userItem.item_id);

            iconImage.sprite = ItemIcon.GetIcon(userItem.item_id);
            // A reused cell may have been grayed by an earlier Setup, so the icon colour is reset
            // first.
            iconImage.color = Color.white;
            iconImage.SetNativeSize();
            itemCount.text = userItem.quantity.ToString();

            // True for a consumable with at least one owned, or for any item with a recipe. For
            // example, a non-consumable without a recipe gives false, so the button and count turn
            // gray.
            var taboo = (userItem.quantity > 0 && _item.consumable) || _item.item_materials.Length > 0;
            button.SetTaboo(!taboo);
            button.GetComponent<Image>().color = !taboo ? Color.gray : Color.white;
            itemCount.color = !taboo ? Color.gray : Color.white;


            // Recipe items stay usable only while IsGenerate is set. Otherwise the button gets
            // SetTaboo(true) and both icon and count turn gray, while the button image keeps the
            // colour chosen above.
            if (!SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsGenerate 
                && _item.item_materials.Length > 0)
            {
              button.SetTaboo(true);
              itemCount.color = Color.gray;
              iconImage.color = Color.gray;
            }
        }
        public void SetScroll(UIScrollView scrollView)
        {
            dragView.scrollView = scrollView;
        }

        public void UpdateItem(int count)
        {
            var item = SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemList[count];
            Setup(item); 
        }

        public void Click()
        {
            // Same branching as ItemListParts.Click: recipe types open the generate dialog unless
            // exactly 9999 are owned, key types send WeaponLoad, and blueprints and plates do
            // nothing.
            switch (_userItem.item.type)
            {
                case "Item::Evolve":

                    if (_item.item_materials.Length > 0)
                    {
                        // シャードの所持限界チェック
                        if (_userItem.quantity == 9999)
                        {
                            SceneFront.TryShowConfirm("これ以上所有できません", () => { });
                            break;
                        }
                        // GenerateConfirm.Setup reads SelectedItem, so SelectedItem must be
                        // assigned first and the dialog activated after.
                        SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem = _userItem;
                        SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.GenerateConfirm.Setup();
                        SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.GenerateConfirm.gameObject.SetActive(true);
                    }
                    break;
                case "Item::LimitBreak":

                    SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem = _userItem;
                    SingletonMonoBehaviour<ItemScene>.Instance.SendEvent(ItemScene.SceneSendKey.WeaponLoad);

                    break;

                case "Item::ArtsLevelUp":

                    SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem = _userItem;
                    SingletonMonoBehaviour<ItemScene>.Instance.SendEvent(ItemScene.SceneSendKey.WeaponLoad);

                    break; 

                case "Item::LevelUp":

                    SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem = _userItem;
                    SingletonMonoBehaviour<ItemScene>.Instance.SendEvent(ItemScene.SceneSendKey.WeaponLoad);

                    break;

                case "Item::Blueprint":
                  
                    break;
                
                case "Item::Plate":
                
                    break;

                default:

                    if (_item.item_materials.Length > 0)
                    {
                        if (_userItem.quantity == 9999)
                        {
                            SceneFront.TryShowConfirm("これ以上所有できません", () => { });
                            break;
                        }
                        SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem = _userItem;
                        SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.GenerateConfirm.Setup();
                        SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.GenerateConfirm.gameObject.SetActive(true);
                    }
                    break;
            }
        }

    }
}
