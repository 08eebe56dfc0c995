/*
 * FSM action that shows the gift list and fills it from GiftManager.Data; with no gifts it also
 * shows a confirm dialog whose close runs the list's OnBack, which sends the Home event.
 */
using Global;
using Nordatro;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace GiftEngine.Task
{
    public class ActionList : GiftActionTask
    {
        protected override string info
        {
            get
            {
                return "List";
            }
        }

        protected override void OnExecute()
        {
            GiftManager.List.SetActive(true);
            UserGift[] gifts = GiftManager.Data.Gifts;
            GiftManager.List.Setup();

            // Setup runs before this check, so an empty list is still shown behind the dialog.
            if (gifts.Length == 0)
            {
                SceneFront.TryShowConfirm("受け取れるプレゼントがありません", () => GiftManager.List.OnBack());
            }
        }
    }
}
