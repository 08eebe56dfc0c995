/*
 * FSM action that loads the gift screen: Load requests the user's gifts, loads the item icon
 * bundle in the meantime, stores the list, loads each gift sprite in turn, then clears the pending
 * gift, hides loading and marks the scene ready. OnUpdate steps the iterator and ends the action
 * only after it is done and the scene reports IsEnable.
 */
using Global;
using Nordatro;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections;
using UnityEngine;

namespace GiftEngine.Task
{
    public class ActionLoad : GiftActionTask
    {
        private IEnumerator enumerator;

        protected override string info
        {
            get
            {
                return "Load";
            }
        }

        protected override void OnExecute()
        {
            this.enumerator = Load();
        }

        protected override void OnUpdate()
        {
            if (this.enumerator != null && !this.enumerator.MoveNext())
            {
                this.enumerator = null;
            }

            if (this.enumerator == null && GiftManager.Scene.IsEnable)
            {
                EndAction();
            }
        }

        private IEnumerator Load()
        {
            SceneFront.TryShowLoading(true);

            UserGiftList list = null;
            // The request runs while the bundle loads; list stays null until the callback fires.
            ApiCall.GetUserGifts(res => list = res);

            AssetLoad.ItemIcon item = new AssetLoad.ItemIcon();
            IEnumerator load = item.LoadBundle();

            while (load.MoveNext())
            {
                yield return null;
            }

            // The list is awaited only after the bundle, so the two may finish in either order.
            while (list == null)
            {
                yield return null;
            }

            GiftManager.Data.SetUserGiftList(list);

            load = null;

            foreach (UserGift gift in list.user_gifts)
            {
                // Sprites load one after another, not in parallel; cached duplicates return
                // immediately.
                load = GiftManager.Asset.LoadGift(gift);

                while (load.MoveNext())
                {
                    yield return null;
                }   
            }

            // Clearing gift_gid here leaves no receive pending when the list appears.
            GiftManager.State.ReceiveGift = null;
            SceneFront.TryShowLoading(false);
            GiftManager.Scene.LoadFinish();

            Global.UI.Manager.TryAction(manager =>
            {
                manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Present);
            });
        }
    }
}
