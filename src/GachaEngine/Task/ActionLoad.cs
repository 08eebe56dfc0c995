/*
 * Graph action that loads what the gacha menu needs. GachaLoad starts the group request first and
 * loads spell parts and the menu while that request is pending. It then waits for the groups,
 * builds the group list, loads slot parts and special buttons only when some group needs them, and
 * calls LoadFinish. OnUpdate steps the coroutine each frame and, once it is done, ends the action
 * only when GachaScene.Instance.IsEnable is true.
 */
using Nordatro;
using Nordatro.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GachaEngine.Task
{
    public class ActionLoad : GachaActionTask
    {
        IEnumerator gachaLoad;

        protected override string info
        {
            get
            {
                return "Load";
            }
        }

        protected override void OnExecute()
        {
            Setting.SetFPS(30);
            SceneFront.TryShowLoading(true);
            gachaLoad = GachaLoad();
        }

        protected override void OnUpdate()
        {
            if (gachaLoad != null)
            {
                if (gachaLoad.MoveNext())
                {
                    return;
                }

                // Clearing the field makes later frames check IsEnable instead.
                gachaLoad = null;
            }
            else if (GachaScene.Instance.IsEnable)
            {
                EndAction();
            }
        }

        protected override void OnStop()
        {
            SceneManager.SetLoading(false);
        }

        IEnumerator GachaLoad()
        {
            Model.GachaGroup[] gachas = null;

            // The request is not awaited here, so it runs while the two asset loads below step.
            ApiCall.GetGachaGroups(data =>
            {
                gachas = data.gacha_groups;
            });

            var loadSpellParts = GachaScene.Asset.LoadSpellParts();

            while (loadSpellParts.MoveNext())
            {
                yield return null;
            }

            var loadGachaMenu = GachaScene.Asset.LoadGachaMenu();

            while (loadGachaMenu.MoveNext())
            {
                yield return null;
            }

            while (gachas == null)
            {
                yield return null;
            }

            state.GachaGroups = CreateGachaGroupList(gachas);

            // The slot slide shows the slot parts, so they are loaded when a slot group exists.
            if (state.GachaGroups.Any(g => g.Type == "Slot"))
            {
                var loadSlotParts = GachaScene.Asset.LoadSlotParts();

                while (loadSlotParts.MoveNext())
                {
                    yield return null;
                }
            }

            // Each limited or lucky-bag group gets a special button; when there are none, the load
            // is skipped.
            var ids = state.GachaGroups.Where(g => g.IsLimited || g.IsLuckyBag).Select(g => g.ID).ToArray();

            if (!ids.IsNullOrEmpty())
            {
                var loadButton = GachaScene.Asset.LoadSpecialButton(ids);

                while (loadButton.MoveNext())
                {
                    yield return null;
                }
            }

            GachaScene.Instance.LoadFinish();
        }
    }
}
