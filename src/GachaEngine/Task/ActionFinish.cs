/*
 * Graph action run after a draw to build the result screen. OnExecute shows the loading overlay
 * and creates the Finish coroutine. OnUpdate steps that coroutine once per frame and ends the
 * action in the frame it completes, and OnStop hides the overlay. Finish refetches the gacha
 * groups, shows the result panel with a retry button, sets up a single or multi result view and
 * shows any bonuses. It then clears the draw and switches the UI back to the maker menu.
 */
using Nordatro;
using Nordatro.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GachaEngine.UI;

namespace GachaEngine.Task
{
    public class ActionFinish : GachaActionTask
    {
        IEnumerator finish;

        protected override string info
        {
            get
            {
                return "Finish";
            }
        }

        protected override void OnExecute()
        {
            SceneFront.TryShowLoading(true);
            finish = Finish();
        }

        protected override void OnUpdate()
        {
            if (finish != null && !finish.MoveNext())
            {
                finish = null;
            }

            if (finish == null)
            {
                EndAction();
            }
        }

        protected override void OnStop()
        {
            SceneFront.TryShowLoading(false);
        }

        IEnumerator Finish()
        {
            // isApi stays true until the callback fires, so the loop below waits for as long as
            // the request takes.
            var isApi = true;
            Model.GachaGroup[] gachaGroups = null;
            ApiCall.GetGachaGroups(call => {
                gachaGroups = call.gacha_groups;
                isApi = false;
            });

            while (isApi)
            {
                yield return null;
            }

            state.GachaGroups = CreateGachaGroupList(gachaGroups);

            var select = GachaScene.UISelect;
            select.Paginate.SetActive(false);
            select.Result.SetActive(true);
            select.Result.SwitchMotion(SwitchType.Show);

            // The drawn group is looked up in the freshly built list; when it is absent, drawGroup
            // is null and is still handed to SetRetryButton.
            var groupId = DrawGacha.Instance.GachaGroup.ID;
            var drawGroup = state.GachaGroups.Find(g => g.ID == groupId);

            if (drawGroup != null)
            {
                if (drawGroup.IsLimited || drawGroup.IsLuckyBag)
                {
                    var loadButton = GachaScene.Asset.LoadSpecialRetryButton(groupId);

                    while (loadButton.MoveNext())
                    {
                        yield return null;
                    }
                }
            }

            select.Result.SetRetryButton(drawGroup);

            IEnumerator setup = null;

            // More than one weapon takes the multi view; a result with exactly one weapon takes
            // the single view, which also turns on the fog.
            if (1 < DrawGacha.Instance.Result.user_weapons.Length)
            {
                var weapons = DrawGacha.Instance.Result.user_weapons;
                GachaScene.UISelect.Result.Multi.SetActive(true);
                setup = GachaScene.UISelect.Result.Multi.Setup(weapons);
            }
            else
            {
                BackgroundAction.FogEnable(true);
                var weapon = DrawGacha.Instance.Result.user_weapons[0];
                GachaScene.UISelect.Result.Single.SetActive(true);
                setup = GachaScene.UISelect.Result.Single.Setup(weapon);
            }

            while (setup.MoveNext())
            {
                yield return null;
            }

            var bonuses = DrawGacha.Instance.Result.gacha_bonuses;

            if (bonuses != null && 0 < bonuses.Length)
            {
                var bonus = GachaScene.UIFront.Bonus;
                bonus.Setup(bonuses);
                bonus.Show();
            }

            // Every value taken from DrawGacha.Instance is read above this call.
            DrawGacha.Clear();
            GachaScene.UISelect.Maker.SetActive(true);
            GachaScene.UISelect.Maker.Make();
            GachaScene.UIFront.SetBlackFilter(false);
            GachaScene.UIFront.Menu.SetActive(true);
            GachaScene.UIDrop.SetActive(false);
            GachaScene.UIDrop.Toucher.SetActive(false);
        }
    }
}
