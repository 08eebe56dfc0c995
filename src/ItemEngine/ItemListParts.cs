/*
 * Row of the item list view, filled from one UserItem and its master-data item. Setup shows the
 * icon, count, name and description, and decides whether the action button appears, how it looks
 * and which sprite it carries. Click acts on the user item's type: recipe items open the generate
 * dialog, key-type items select the item and send the WeaponLoad event, and blueprints and plates
 * do nothing.
 */
using Global.UI;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Menu.UI;

namespace ItemEngine
{
    public class ItemListParts : MonoBehaviour,IReuseItem
    {
        [SerializeField] private Image iconImage;
        [SerializeField] private Text itemCount;
        [SerializeField] private UIDragScrollView dragView;
        [SerializeField] private Text title;
        [SerializeField] private Text description;
        [SerializeField] private ButtonEvent button;
        [Space(5)]
        [SerializeField] private Sprite[] useItemSprites;


        private UserItem _userItem;
        private Model.Item _item;

        public void Setup(UserItem userItem)
        {
            _userItem = userItem;
            _item = MasterData.GetItem(_userItem.item_id);
         
            iconImage.sprite = AssetLoad.ItemIcon.GetIcon(userItem.item_id);
            iconImage.SetNativeSize();
            itemCount.text = userItem.quantity.ToString();
            title.text = _item.name;
            description.text = _item.description;


            // The button appears only for consumables or items with a recipe. For example, a
            // consumable with quantity 0 and no recipe shows the button with taboo false, so it is
            // grayed and SetTaboo receives true.
            var useItem = _item.consumable || _item.item_materials.Length > 0;
            var maximum = _item.consumable && _userItem.quantity > 0;
            var taboo = maximum || _item.item_materials.Length > 0;
            var image = button.GetComponent<Image>();

            button.gameObject.SetActive(useItem);
            button.SetTaboo(!taboo);
            image.color = !taboo ? Color.gray : Color.white; 
            // useItemSprites must hold entries at the Use and Generate indices of SpriteType.
            image.sprite = _item.consumable ? useItemSprites[(int) SpriteType.Use] : useItemSprites[(int) SpriteType.Generate];
        }
        public void SetScroll(UIScrollView scrollView)
        {
            dragView.scrollView = scrollView;
        }

        public void UpdateItem(int count)
        {
            // count is an index into the scene's current ItemList, the filtered list the scroll
            // was sized to.
            var item = SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemList[count];
            Setup(item); 
        }

        public void Click()
        {
            // The switch uses the type on the user item's own item object, while the recipe checks
            // use the master-data item.
            switch (_userItem.item.type)
            {
                case "Item::Evolve":

                    if (_item.item_materials.Length > 0)
                    {
                        // シャードの所持限界チェック
                        if (_userItem.quantity == 9999)
                        {
                            // Only an exact owned count of 9999 blocks creation; the notice's
                            // callback does nothing.
                            SceneFront.TryShowConfirm("これ以上所有できません", () => { });
                            break;
                        }
                        // SelectedItem must be set before GenerateConfirm.Setup, which reads it to
                        // find the item to create.
                        SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem = _userItem;
                        SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.GenerateConfirm.Setup();
                        SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.GenerateConfirm.gameObject.SetActive(true);
                    }
                    break;
                case "Item::LimitBreak":

                    // Key-type items pass the selection on to the weapon flow through the
                    // WeaponLoad scene event.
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

                    // Types not listed above get the same recipe handling as Item::Evolve.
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
