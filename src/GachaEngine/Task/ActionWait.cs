/*
 * Idle state between visits. OnExecute hides and clears every gacha UI panel and resets the topic
 * path. It also clears the loaded assets, the stored group list and the centered group id.
 * OnUpdate ends the action once GachaScene.Instance.IsLoad is true.
 */
using Nordatro;
using Nordatro.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using ShopEngine;

namespace GachaEngine.Task
{
    public class ActionWait : GachaActionTask
    {
        protected override string info
        {
            get
            {
                return "Wait";
            }
        }

        protected override void OnExecute()
        {
            GachaScene.UISelect.SetActive(false);
            // The UISelect camera object is turned on even though UISelect itself is set inactive
            // above.
            GachaScene.UISelect.Camera.gameObject.SetActive(true);
            GachaScene.UISelect.EnableReceiver(false);
            GachaScene.UISelect.Maker.CleanScroller();
            GachaScene.UISelect.Maker.SetActive(false);
            GachaScene.UISelect.TicketShow.SetActive(false);
            GachaScene.UISelect.Result.ClearResult();
            GachaScene.UISelect.Result.SetActive(false);
            GachaScene.UISelect.Paginate.SetActive(false);
            GachaScene.UISpell.SpellInput.SetActive(false);
            GachaScene.UISpell.SpellList.SetActive(false);
            GachaScene.UISpell.SpellList.Clear();
            GachaScene.UIFront.SetActive(false);
            GachaScene.UIFront.SetBlackFilter(false);
            GachaScene.UIFront.Menu.SetActive(false);
            // This is the same topic path that ActionResult restores on stop, so a new visit
            // starts on the menu label.
            GachaScene.UIFront.Menu.SetTopicPath("製造メニュー");
            GachaScene.UIFront.Confirm.SetActive(false);
            GachaScene.UIFront.Bonus.SetActive(false);
            GachaScene.UIFront.TicketList.SetActive(false);
            GachaScene.UIFront.TicketConfirm.SetActive(false);
            GachaScene.UIDrop.SetActive(false);
            GachaScene.UIDrop.Toucher.SetActive(false);
            GachaScene.UIDrop.Animator.SetActive(false);
            GachaScene.Asset.Clear();
            state.GachaGroups = null;
            state.OnCenterGroupId = 0;
        }

        protected override void OnUpdate()
        {
            if (GachaScene.Instance.IsLoad)
            {
                EndAction();
            }
        }
    }
}
