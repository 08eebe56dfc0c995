/*
 * Holds the item shop's state: a map of ShopItem entries keyed by int, and the serialized
 * ItemShopUI. The UI and item rows reach both through ItemShopManager.Instance.
 */
using System.Collections.Generic;
using Nordatro;
using Menu;
using Model;
using UnityEngine;

namespace ItemShopEngine
{
  public class ItemShopManager : SceneManager<ItemShopManager>
  {
    /// <summary>
    /// ItemShopSceneCondition compares received event strings with these member names, so renaming
    /// a member changes the event it waits for.
    /// </summary>
    public enum SceneSendKey
    {
      Standby,
      Load,
      Top,
    }

    [SerializeField]
    ItemShopUI uI;

    Dictionary<int, ShopItem> shopItems = new Dictionary<int,ShopItem>();
    public Dictionary<int, ShopItem> ShopItems
    {
      get
      {
        return shopItems;
      }
      set
      {
        shopItems = value;
      }
    }

    public ItemShopUI UI
    {
      get
      {
        return uI;
      }
    }
  }
}
