/*
 * Gacha task that leaves the current view. BackSale runs a coroutine that slides the result panel
 * out and the maker panel in, then sends BackSale to the gacha state once both motions are done.
 * BackScene sends the Home scene event at once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using FormationMenuEngine;
using GachaEngine.UI;
using Nordatro;
using AssetLoad;

namespace GachaEngine.Task
{
    public class ActionBack : GachaActionTask
    {
        public Type type;

        protected override string info { get { return type.ToString(); } }

		private IEnumerator enumerator;
        
        protected override void OnExecute()
		{
            switch (type)
            {
                case Type.BackSale:
                    enumerator = BackSale();
                    break;

                case Type.BackScene:
                    BackScene();
                    break;
            }
		}
        
        protected override void OnUpdate()
		{
            // Advances the BackSale coroutine by one step per frame. BackScene does its work
            // inside OnExecute and creates no enumerator.
            if (enumerator != null && !enumerator.MoveNext())
            {
                enumerator = null;
            }
        }

        private IEnumerator BackSale()
        {
            var select = GachaScene.UISelect;
            select.Result.SwitchMotion(SwitchType.RightOut);
            select.Maker.SwitchMotion(SwitchType.LeftIn);
            select.Paginate.SetShow(true);

            // Waits for both motions to finish, first the result panel hiding and then the maker
            // panel showing, before the event is sent.
            while (!select.Result.IsHide){yield return null;}
            while(!select.Maker.IsShow) { yield return null; }
            GachaScene.State.SendEvent(GachaSendKey.BackSale);
        }

        private void BackScene()
        {
            SceneManager.TrySendEvent(SceneSendKey.Home);
        }

        public enum Type
        {
            BackSale,
            BackScene,
        }
    }
}
