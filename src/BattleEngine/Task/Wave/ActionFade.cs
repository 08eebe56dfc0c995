/*
 * Opens or closes the battle curtain as a wave action. The routine is chosen from type when the
 * action executes and is advanced once per frame, and the action ends when it finishes. Any other
 * type value leaves no routine, so the action ends on the first update.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

namespace BattleEngine.Task.Wave
{
    public class ActionFade : WaveActionTask
    {
        public enum Type
        {
            Open,
            Close
        }

        public Type type;

        IEnumerator enumerator;

        public ActionFade()
        {
        }

        protected override string info
        {
            get
            {
                return "Fade [" + this.type.ToString() + "]";
            }
        }

        protected override void OnExecute()
        {
            switch (this.type)
            {
            case Type.Open:
                this.enumerator = Open();
                break;
            case Type.Close:
                this.enumerator = Close();
                break;
            default:
                this.enumerator = null;
                break;
            }
        }

        protected override void OnUpdate()
        {
            if (this.enumerator != null && !this.enumerator.MoveNext())
            {
                this.enumerator = null;
            }
            if (this.enumerator == null)
            {
                EndAction();
            }
        }

        IEnumerator Close()
        {
            // The check reads the cut-scene curtain but the close acts on the battle curtain, so
            // when the cut-scene curtain is already closed the black close animation is skipped.
            if (!BattleManager.UI.Root.CutScene.Curtain.IsClosed)
            {
                bool isClose = true;
                BattleEngine.UI.BattleCurtain curtain = BattleManager.UI.Root.Battle.Curtain;
                curtain.SetColor(Color.black);
                curtain.Close(0.5f, () => isClose = false);
                while (isClose)
                    yield return null;
            }

            BattleEngine.UI.BattleMover mover = BattleManager.UI.Root.Battle.Mover;
            // Fades the mover back with zero duration and an empty callback, so nothing waits on
            // it.
            mover.FadeBack(0f, () => { });

            Player player = BattleManager.Data.Players.MainPlayer;
            player.UIFighter.SetActive(false);
            // After the fighter UI is hidden, FinishOut is run to completion, yielding one frame
            // per step.
            IEnumerator finishOut = player.UIBattleGirl.FinishOut();
            while (finishOut.MoveNext())
                yield return null;
        }

        IEnumerator Open()
        {
            bool isOpen = true;
            // Opens whichever curtain is closed, preferring the cut-scene curtain, over 0.4
            // seconds, and then waits for its callback.
            if (BattleManager.UI.Root.CutScene.Curtain.IsClosed)
                BattleManager.UI.Root.CutScene.Curtain.Open(0.4f, () => isOpen = false);
            else
                BattleManager.UI.Root.Battle.Curtain.Open(0.4f, () => isOpen = false);

            while (isOpen)
                yield return null;
        }
    }
}
