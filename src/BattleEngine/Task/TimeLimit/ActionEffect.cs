/*
 * Plays the time-up effect as a task. OnExecute creates the coroutine, and OnUpdate advances it
 * one step per update until it ends, then ends the action.
 */
using System.Collections;

namespace BattleEngine.Task.TimeLimit
{
    public class ActionEffect : TimeLimitActionTask
    {
        private IEnumerator enumerator = null;

        protected override void OnExecute()
        {
            enumerator = EffectAction();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }
            if (enumerator == null)
            {
                EndAction();
            }
        }

        private IEnumerator EffectAction()
        {
            var root = BattleManager.UI.Root;
            // Called with true before the effect; this task never calls it with false.
            root.GuardLock(true);

            var cutScene = root.CutScene;

            //効果
            var timeup = cutScene.Timeup.ShowTimeup();
            while (timeup.MoveNext())
            {
                yield return null;
            }

            //幕
            cutScene.Curtain.SetActive(true);
            // The curtain is shown and closed before the time-up display is hidden, all in the
            // coroutine's final step.
            cutScene.Curtain.Close();

            //timeup
            cutScene.Timeup.SetActive(false);
        }
    }
}
