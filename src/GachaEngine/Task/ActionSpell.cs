/*
 * Graph actions for the spell screen, where typed input is sent as a serial code, and for its
 * result popup. ActionSpell picks one coroutine by its type field. Unlike ActionPlan, it does not
 * step that coroutine in OnExecute, so the first step runs on the first OnUpdate. OnUpdate never
 * calls EndAction itself: each coroutine ends the action on its own, except SaleBack, which sends
 * BackSale to the scene state instead. The back button is enabled while the action runs.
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
    public class ActionSpell : GachaActionTask
    {
        public enum Type
        {
            None,
            Submit,
            SaleMove,
            SaleBack,
            ListMove,
            ListBack
        }

        public Type type;

        IEnumerator enumerator;

        protected override string info
        {
            get
            {
                return "Spell [" + type.ToString() + "]";
            }
        }

        protected override void OnExecute()
        {
            SceneManager.TryAction(scene => scene.BackButton.IsEnable = true);

            switch (type)
            {
                case Type.Submit: enumerator = Submit(); break;
                case Type.SaleMove: enumerator = SaleMove(); break;
                case Type.SaleBack: enumerator = SaleBack(); break;
                case Type.ListMove: enumerator = ListMove(); break;
                case Type.ListBack: enumerator = ListBack(); break;
                default: enumerator = null; break;
            }
        }

        /// <summary>
        /// With type None the enumerator stays null and nothing here ends the action.
        /// </summary>
        protected override void OnUpdate()
        {
            if (enumerator != null && !enumerator.MoveNext())
            {
                enumerator = null;
            }
        }

        protected override void OnStop()
        {
            SceneManager.TryAction(scene => scene.BackButton.IsEnable = false);
        }

        /// <summary>
        /// Submits the spell input as a serial code and waits for the response. It then clears the
        /// input and hands the rewards and error reason to the result popup before ending.
        /// </summary>
        IEnumerator Submit()
        {
            SceneFront.TryShowLoading(true);
            var spell = GachaScene.UISpell;
            Model.UseSerialCodeResult result = null;

            ApiCall.UseSerialCode(spell.SpellInput.InputText, data =>
            {
                result = data;
            });

            // The wait only ends when the callback delivers a non-null result.
            while (result == null)
            {
                yield return null;
            }

            spell.SpellInput.Clearinput();
            SceneFront.TryShowLoading(false);
            GachaScene.UIFront.SpellResult.SetReward(result.received_serial_rewards, result.error_reason);
            EndAction();
        }

        /// <summary>
        /// Slides the maker out to the left and the spell input in from the right, with the
        /// paginator hidden and the receiver on until both motions finish.
        /// </summary>
        IEnumerator SaleMove()
        {
            var select = GachaScene.UISelect;
            var spell = GachaScene.UISpell;
            SoundController.PlayVoice(2001, 46);
            select.EnableReceiver(true);
            select.Paginate.SetShow(false);
            select.Maker.SwitchMotion(SwitchType.LeftOut);
            spell.SpellInput.SetActive(true);
            spell.SpellInput.SwitchMotion(SwitchType.RightIn);

            while (!select.Maker.IsHide)
            {
                yield return null;
            }

            while (!spell.SpellInput.IsShow)
            {
                yield return null;
            }

            select.EnableReceiver(false);
            EndAction();
        }

        /// <summary>
        /// Reverse of SaleMove; the state graph moves on through the BackSale event sent at the
        /// end.
        /// </summary>
        IEnumerator SaleBack()
        {
            var select = GachaScene.UISelect;
            var spell = GachaScene.UISpell;
            select.EnableReceiver(true);
            select.Paginate.SetShow(true);
            select.Maker.SwitchMotion(SwitchType.LeftIn);
            spell.SpellInput.SwitchMotion(SwitchType.RightOut);

            while (!select.Maker.IsShow)
            {
                yield return null;
            }

            while (!spell.SpellInput.IsHide)
            {
                yield return null;
            }

            select.EnableReceiver(false);
            GachaScene.State.SendEvent(GachaSendKey.BackSale);
        }

        /// <summary>
        /// Slides the input out while the used-invite list is fetched under the loading overlay. It
        /// then fills the list and slides it in, waiting for both panels before ending.
        /// </summary>
        IEnumerator ListMove()
        {
            var select = GachaScene.UISelect;
            var spell = GachaScene.UISpell;
            SceneFront.TryShowLoading(true);
            select.EnableReceiver(true);
            spell.SpellList.SetActive(true);
            spell.SpellInput.SwitchMotion(SwitchType.LeftOut);

            Model.UsedUserInviteSerialList list = null;

            ApiCall.GetUsedUserInviteSerials(data =>
            {
                list = data;
            });

            while (list == null)
            {
                yield return null;
            }

            SceneFront.TryShowLoading(false);
            // Setup is stepped to completion before the slide-in starts, so the list is filled
            // when it appears.
            var setup = spell.SpellList.Setup(list);

            while (setup.MoveNext())
            {
                yield return null;
            }

            spell.SpellList.SwitchMotion(SwitchType.RightIn);

            while (!spell.SpellList.IsShow)
            {
                yield return null;
            }

            while (!spell.SpellInput.IsHide)
            {
                yield return null;
            }

            select.EnableReceiver(false);
            EndAction();
        }

        /// <summary>
        /// Reverse of ListMove with no fetch: the input slides back in and the list slides out.
        /// </summary>
        IEnumerator ListBack()
        {
            var select = GachaScene.UISelect;
            var spell = GachaScene.UISpell;
            select.EnableReceiver(true);
            spell.SpellInput.SwitchMotion(SwitchType.LeftIn);
            spell.SpellList.SwitchMotion(SwitchType.RightOut);

            while (!spell.SpellInput.IsShow)
            {
                yield return null;
            }

            while (!spell.SpellList.IsHide)
            {
                yield return null;
            }

            select.EnableReceiver(false);
            EndAction();
        }
    }
}

namespace GachaEngine
{
    /// <summary>
    /// Shows the spell result popup and runs its reward action; the empty OnUpdate leaves ending to
    /// the graph, and OnStop hides the popup.
    /// </summary>
    public class ActionSpellResult : GachaActionTask
    {
        protected override string info
        {
            get
            {
                return "SpellResult";
            }
        }

        protected override void OnExecute()
        {
            GachaScene.UIFront.SpellResult.SetActive(true);
            GachaScene.UIFront.SpellResult.ExecuteRewardAction();
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
            GachaScene.UIFront.SpellResult.SetActive(false);
        }
    }
}
