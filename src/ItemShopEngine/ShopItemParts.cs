/*
 * One row in the shop list. Setup copies a ShopItem's name, description and price into labels,
 * picks its icon, and enables the mask when limit_over is true. BuyButton hands the stored item to
 * ItemShopUI, which switches to the confirm panel.
 */
using Nordatro.UI;
using Model;
using UnityEngine;

namespace ItemShopEngine
{
  public class ShopItemParts : MonoBehaviour
  {
    ShopItem _shopItem;

    [SerializeField]
    UILabel itemName;

    [SerializeField]
    UI2DSprite icon;

    [SerializeField]
    UILabel description;

    [SerializeField]
    UILabel itemPrice;

    [SerializeField]
    UI2DSprite mask;

    public void Setup(ShopItem shopItem)
    {
      _shopItem = shopItem;
      itemName.text = shopItem.name;
      icon.sprite2D = GetShopItemSprite(shopItem);
      description.text = shopItem.description;
      itemPrice.text = shopItem.price.ToString();
      mask.enabled = shopItem.limit_over;
    }

    Sprite GetShopItemSprite(ShopItem shopItem)
    {
      // Only item id 2001 has sprites that depend on quantity: 1, 4 and 15 give item1, item2 and
      // item3, and any other quantity falls back to IconAtlas.ItemIcon(1). Every other item id
      // uses item4.
      if (shopItem.item.id == 2001)
      {
        switch (shopItem.quantity)
        {
          case 1:
            return ItemShopManager.Instance.UI.item1;
          case 4:
            return ItemShopManager.Instance.UI.item2;
          case 15:
            return ItemShopManager.Instance.UI.item3;
          default:
            return IconAtlas.ItemIcon(1);
        }
      }
      return ItemShopManager.Instance.UI.item4;
    }

    public void BuyButton()
    {
      ItemShopEngine.ItemShopManager.Instance.UI.ListEnable(false);
      ItemShopEngine.ItemShopManager.Instance.UI.SetConfirmMessage(_shopItem);
    }
  }
}
