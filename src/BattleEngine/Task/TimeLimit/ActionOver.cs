/*
 * Eases Time.timeScale back to 1 over half a second, then waits until the UI drop count reaches
 * zero before ending the action. OnUpdate steps this coroutine once per update.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace BattleEngine.Task.TimeLimit
{
    public class ActionOver : TimeLimitActionTask
    {
        private IEnumerator timeOver = null;

        protected override void OnExecute()
        {
            timeOver = TimeOver();
        }

        protected override void OnUpdate()
        {
            if (timeOver != null)
            {
                if (!timeOver.MoveNext())
                {
                    timeOver = null;
                }
            }
            if (timeOver == null)
            {
                EndAction();
            }
        }

        private IEnumerator TimeOver()
        {
            // SetUpdate(true) runs the tween on unscaled time, which it needs because it changes
            // timeScale itself; starting from 0.2, it reaches 1 after 0.5 real seconds, and
            // OnComplete pins the value to exactly 1.
            var tween = DOTween.To(() => Time.timeScale, SetTimeScale, 1f, 0.5f)
                .OnComplete(() => Time.timeScale = 1f)
                .SetUpdate(true)
                .Play();
            while (tween.IsPlaying())
            {
                yield return null;
            }

            while (0 < BattleManager.UI.Root.Drop.Count)
            {
                yield return null;
            }
        }

        private void SetTimeScale(float value)
        {
            Time.timeScale = value;
        }
    }
}
