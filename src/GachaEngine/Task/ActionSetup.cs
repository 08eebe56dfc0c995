/*
 * Graph action that opens the gacha menu. OnExecute activates the front, select and spell UI,
 * builds the maker list, resets the stored groups and the draw, and slides the maker in. OnUpdate
 * ends the action once the maker reports it is shown. OnStop sets the frame rate to 30, clears
 * ForceSpellSelect and turns the UISelect receiver off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nordatro;
using Nordatro.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Global.UI;
using MedalShopEngine;
using GachaEngine.UI;

namespace GachaEngine.Task
{
    public class ActionSetup : GachaActionTask
    {
        IEnumerator setup;

        protected override string info
        {
            get
            {
                return "Setup";
            }
        }

        protected override void OnExecute()
        {
            GachaScene.UIFront.SetActive(true);
            GachaScene.UIFront.Menu.SetActive(true);
            GachaScene.UISelect.SetActive(true);
            GachaScene.UISelect.Maker.SetActive(true);
            GachaScene.UISelect.EnableReceiver(true);
            GachaScene.UISpell.Setup();
            GachaScene.UISelect.Plan.Setup();
            GachaScene.UISelect.Maker.Make();

            Manager.TryAction(manager =>
            {
                manager.HeaderText.SetTips(HeaderTips.Gacha);
            });

            state.GachaGroups = null;
            DrawGacha.Clear();
            GachaScene.UISelect.Maker.SwitchMotion(SwitchType.RightIn);
            GachaScene.UISelect.Paginate.SetShow(true);

            // At most one branch runs: a pending item-shop request wins over a medal-shop request,
            // and the gacha tutorial popup is shown only when neither is set.
            if (GachaScene.ForceItemShowOpen)
            {
                // Each flag is cleared before use, so the redirect happens once.
                GachaScene.ForceItemShowOpen = false;
                ShopEngine.ShopManager.SetType(ShopEngine.Task.ShopType.Item);
                SceneManager.TrySendEvent(SceneSendKey.Shop);
            }
            else if (GachaScene.ForceMedalShopOpen)
            {
                GachaScene.ForceMedalShopOpen = false;

                MedalShopScene.TryAction(scene =>
                {
                    scene.SetMedalShop();
                });
            }
            else
            {
                var type = PopupTutorial.Type.tutorial_popup_gacha;
                var scene = SceneFront.Instance;

                // SceneFront.Instance may be null, in which case no popup is shown.
                if (scene != null)
                {
                    scene.PopupTutorial.Show(type);
                }
            }
        }

        protected override void OnUpdate()
        {
            if (GachaScene.UISelect.Maker.IsShow)
            {
                EndAction();
            }
        }

        protected override void OnStop()
        {
            Setting.SetFPS(30);
            GachaScene.ForceSpellSelect = false;
            GachaScene.UISelect.EnableReceiver(false);
        }
    }
}
