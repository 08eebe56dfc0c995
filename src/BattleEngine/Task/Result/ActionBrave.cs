/*
 * Plays the brave gauge part of the battle result as a task. Check ends at once, passing true to
 * EndAction when the brave result is not to be shown. Show, Hide and Charge each build an
 * enumerator that OnUpdate advances one step per call and that ends the task when finished. Inner
 * sequences are drained one step per outer step, so each of their steps takes one update.
 */
using UnityEngine;
using System.Collections;
using BattleEngine.UI;

namespace BattleEngine.Task.Result
{
    public class ActionBrave : ResultActionTask
    {
        public enum Type
        {
            Check,
            Show,
            Hide,
            Charge,
        }

        public Type type;
        IEnumerator enumerator;

        protected override string info { get { return "Brave [" + type + "]"; } }

        protected override void OnExecute()
        {
            if (type == Type.Check)
            {
                EndAction(!BattleManager.Data.Result.Brave.IsShow);
                return;
            }

            switch (type)
            {
                case Type.Show:
                    enumerator = ShowAction();
                    break;

                case Type.Hide:
                    enumerator = HideAction();
                    break;

                case Type.Charge:
                    enumerator = ChargeAction();
                    break;

                default:
                    enumerator = null;
                    break;
            }
        }

        protected override void OnUpdate()
        {
            // Check already ended in OnExecute; this return keeps updates from calling EndAction
            // again.
            if (type == Type.Check) { return; }

            if (enumerator != null && !enumerator.MoveNext()) { enumerator = null; }
            if (enumerator == null) { EndAction(); }
        }


        private IEnumerator ShowAction()
        {
            var brave = BattleManager.UI.Root.Battle.Result.Brave;

            brave.SetActive(true);
            brave.Gauge.Setup(BattleManager.Data.Result.Brave);

            var show = brave.ShowBrave();
            while (show.MoveNext()) { yield return null; }
        }

        private IEnumerator HideAction()
        {
            var brave = BattleManager.UI.Root.Battle.Result.Brave;

            var hide = brave.HideBrave();
            while (hide.MoveNext()) { yield return null; }
            // Deactivated only after the hide sequence finishes, so the panel stays visible while
            // it plays.
            brave.SetActive(false);
        }

        private IEnumerator ChargeAction()
        {
            var brave = BattleManager.UI.Root.Battle.Result.Brave;

            var effect = brave.Gauge.PlayEffect(state.Result);
            while (effect.MoveNext()) { yield return null; }
        }
    }
}
