/*
 * A NodeCanvas condition that never passes on polling, since OnCheck returns false; it passes only
 * through YieldReturn(true) when a custom event string equals the chosen SceneSendKey name.
 */
using Nordatro;
using NodeCanvas;
using NodeCanvas.Tasks.Conditions;
using ItemShopEngine;
using UnityEngine;

namespace ItemShopEngine
{
  [EventListener("OnCustomEvent")]
  [Category("ItemShop")]
  public class ItemShopSceneCondition : ConditionTask
  {
    [SerializeField]
    public ItemShopManager.SceneSendKey sendKey;

    /// <summary>
    /// The graph editor shows the key in brackets, for example "[Load]".
    /// </summary>
    protected override string info
    {
      get
      {
        return "[" + sendKey.ToString() + "]";
      }
    }

    protected override bool OnCheck()
    {
      return false;
    }

    public void OnCustomEvent(string receivedEvent)
    {
      if (receivedEvent == sendKey.ToString())
      {
        YieldReturn(true);
      }
    }
  }
}
