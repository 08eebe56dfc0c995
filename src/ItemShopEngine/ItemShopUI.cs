/*
 * Drives the item shop screen. It toggles the root, list/confirm and receiver objects, fills the
 * grid with one ShopItemParts row per entry in ItemShopManager.Instance.ShopItems, and runs the
 * purchase. A row's buy button shows the confirm panel and stores the chosen item through
 * SetConfirmMessage. OnEnter then uses that stored item for a two-step server call: confirm, then
 * execute with the returned transaction id. So SetConfirmMessage must run before OnEnter.
 */
using Nordatro.UI;
using Model;
using UnityEngine;
using Menu;
using ItemShopEngine;
using Nordatro;
using RepairEngine;

namespace ItemShopEngine
{
  public class ItemShopUI : MonoBehaviour
  {
    ShopItem _shopItem;

    [SerializeField]
    GameObject root;

    [SerializeField]
    GameObject list;
    
    [SerializeField]
    GameObject confirm;

    [SerializeField]
    GameObject receiver;

    [SerializeField]
    UIScrollView scrollView;

    [SerializeField]
    UIGrid grid;

    [SerializeField]
    UILabel confirmMessage;

    [SerializeField]
    UILabel price;

    [SerializeField]
    GameObject partsPrefab;

    [SerializeField]
    public Sprite item1;

    [SerializeField]
    public Sprite item2;

    [SerializeField]
    public Sprite item3;

    [SerializeField]
    public Sprite item4;

    public void ReceiveEnable(bool value)
    {
      receiver.SetActive(value);
    }

    public void TopEnable(bool value)
    {
      root.SetActive(value);
    }

    public void ListEnable(bool value)
    {
      // The list and confirm panels are always opposites: showing one hides the other.
      list.SetActive(value);
      confirm.SetActive(!value);
    }

    public bool ListActive
    {
      get
      {
        return list.gameObject.activeSelf;
      }
    }

    /// <summary>
    /// Rows are appended without clearing the grid, so call Destroy before rebuilding, or each item
    /// will appear twice.
    /// </summary>
    public void MakeParts()
    {
      foreach (var shopItem in ItemShopManager.Instance.ShopItems.Values)
      {
        var parts = Object.Instantiate(partsPrefab) as GameObject;
        parts.transform.parent = grid.transform;
        parts.transform.localPosition = Vector3.zero;
        parts.transform.localScale = Vector3.one;
        var scripts = parts.GetComponent<ItemShopEngine.ShopItemParts>();
        // The row, its Filter child and its BuyButton child all get the shared scroll view, so a
        // drag started on any of them scrolls the list.
        scripts.GetComponent<UIDragScrollView>().scrollView = this.scrollView;
        scripts.transform.FindChild("Filter").GetComponent<UIDragScrollView>().scrollView = this.scrollView;
        scripts.transform.FindChild("BuyButton").GetComponent<UIDragScrollView>().scrollView = this.scrollView;
        scripts.Setup(shopItem);
      }
      // Relayout and scroll reset run once, after every row has been added.
      grid.repositionNow = true;
      scrollView.ResetPosition();
    }

    public void SetConfirmMessage(ShopItem shopItem)
    {
      _shopItem = shopItem;
      price.text = shopItem.price.ToString();
			confirmMessage.text = "「" + shopItem.name + "」を\nダイヤ" + shopItem.price + "個で購入しますか？";
    }

    public void OnEnter()
    {
      ApiCall.ConfirmBuyShopItem(_shopItem.id,(callback)=>
      {
        ApiCall.ExecuteBuyShopItem(_shopItem.id,callback.transaction_id,(result)=>
        {
          // The server's reply overwrites the user's diamond and emerald counts. Closing the
          // dialog returns to the list and sends Load to the shop graph.
          UserManager.diamond = result.diamond_amount;
          UserManager.emerald = result.emerald_amount;
          SceneFront.TryShowConfirm(_shopItem.name + "\nを購入しました。",()=>{
            ItemShopManager.Instance.UI.ListEnable(true);
            ItemShopManager.Instance.SendEvent(ItemShopManager.SceneSendKey.Load);
            // Item id 2103, bought while the current state name equals this literal, also makes
            // the repair scene reload its data.
            if(_shopItem.item.id == 2103 && Nordatro.SceneManager.Instance.CurrentStateName == "修理")
            {
            RepairSceneManager.Instance.SendEvent(RepairSceneManager.SceneSendKey.DataLoad);
            }
          });
        });
      });
    }

    public void OnCancel()
    {
      scrollView.ResetPosition();
      ItemShopManager.Instance.startFlag = false;
    }

    public void OnBack()
    {
      // OnCancel runs only while the list is showing. In either case the list is shown afterwards,
      // which hides the confirm panel.
      if(ItemShopManager.Instance.UI.ListActive)
      {
        OnCancel();
      }
      ItemShopManager.Instance.UI.ListEnable(true);
    }

    public void Destroy()
    {
      // Unity's Object.Destroy removes the objects at the end of the frame, so the rows still
      // exist for the rest of this frame.
      foreach (Transform child in grid.transform)
      {
        Object.Destroy(child.gameObject);
      }
    }
  }
}
