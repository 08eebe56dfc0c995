/*
 * Graph action that slides the plan panel in or out over the maker or result panel, chosen by the
 * type field. OnExecute enables the back button, picks the coroutine and steps it once right away
 * so the first motions start in the same frame. OnUpdate steps it each frame and ends the action
 * when it is done, and OnStop disables the back button. Each coroutine turns the UISelect receiver
 * on, starts both slide motions, waits until each panel reports it is hidden or shown, and turns
 * the receiver off.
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
    public class ActionPlan : GachaActionTask
    {
        /// <summary>
        /// None builds no coroutine, so the action ends on its first update.
        /// </summary>
        public enum Type
        {
            None,
            SaleMove,
            SaleBack,
            ResultMove,
            ResultBack
        }

        public Type type;

        IEnumerator enumerator;

        protected override string info
        {
            get
            {
                // Gives node labels such as "Plan [SaleMove]".
                return "Plan [" + type.ToString() + "]";
            }
        }

        protected override void OnExecute()
        {
            SceneManager.TryAction(scene => scene.BackButton.IsEnable = true);

            switch (type)
            {
                case Type.SaleMove: enumerator = SaleMove(); break;
                case Type.SaleBack: enumerator = SaleBack(); break;
                case Type.ResultMove: enumerator = ResultMove(); break;
                case Type.ResultBack: enumerator = ResultBack(); break;
                default: enumerator = null; break;
            }

            if (enumerator != null)
            {
                enumerator.MoveNext();
            }
        }

        protected override void OnUpdate()
        {
            if (enumerator != null && !enumerator.MoveNext())
            {
                enumerator = null;
            }

            if (enumerator == null)
            {
                EndAction();
            }
        }

        protected override void OnStop()
        {
            SceneManager.TryAction(scene => scene.BackButton.IsEnable = false);
        }

        /// <summary>
        /// Maker slides out to the left and plan slides in from the right; the paginator is hidden
        /// first.
        /// </summary>
        IEnumerator SaleMove()
        {
            SoundController.PlayVoice(2001, 45);
            var select = GachaScene.UISelect;
            GachaScene.UISelect.EnableReceiver(true);
            select.Paginate.SetShow(false);
            select.Maker.SwitchMotion(SwitchType.LeftOut);
            select.Plan.SetActive(true);
            select.Plan.SwitchMotion(SwitchType.RightIn);

            // The two waits run in turn, so the action finishes only once both motions are
            // complete.
            while (!select.Maker.IsHide)
            {
                yield return null;
            }

            while (!select.Plan.IsShow)
            {
                yield return null;
            }

            GachaScene.UISelect.EnableReceiver(false);
        }

        /// <summary>
        /// Reverses SaleMove and shows the paginator again; the plan panel is only moved out here,
        /// not set inactive.
        /// </summary>
        IEnumerator SaleBack()
        {
            GachaScene.UISelect.EnableReceiver(true);
            var select = GachaScene.UISelect;
            select.Paginate.SetShow(true);
            select.Maker.SwitchMotion(SwitchType.LeftIn);
            select.Plan.SwitchMotion(SwitchType.RightOut);

            while (!select.Maker.IsShow)
            {
                yield return null;
            }

            while (!select.Plan.IsHide)
            {
                yield return null;
            }

            GachaScene.UISelect.EnableReceiver(false);
        }

        /// <summary>
        /// Same as SaleMove but with the result panel in place of the maker, and the paginator left
        /// as it is.
        /// </summary>
        IEnumerator ResultMove()
        {
            SoundController.PlayVoice(2001, 45);
            var select = GachaScene.UISelect;
            GachaScene.UISelect.EnableReceiver(true);
            select.Result.SwitchMotion(SwitchType.LeftOut);
            select.Plan.SetActive(true);
            select.Plan.SwitchMotion(SwitchType.RightIn);

            while (!select.Result.IsHide)
            {
                yield return null;
            }

            while (!select.Plan.IsShow)
            {
                yield return null;
            }

            GachaScene.UISelect.EnableReceiver(false);
        }

        /// <summary>
        /// Reverses ResultMove by bringing the result panel back in from the left.
        /// </summary>
        IEnumerator ResultBack()
        {
            GachaScene.UISelect.EnableReceiver(true);
            var select = GachaScene.UISelect;
            select.Result.SwitchMotion(SwitchType.LeftIn);
            select.Plan.SwitchMotion(SwitchType.RightOut);

            while (!select.Result.IsShow)
            {
                yield return null;
            }

            while (!select.Plan.IsHide)
            {
                yield return null;
            }

            GachaScene.UISelect.EnableReceiver(false);
        }
    }
}
