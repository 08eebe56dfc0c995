/*
 * Plays the screen's exit in three steps. It drops IsShow on the canvas and the job picture
 * together, then waits for the canvas animator and then the picture animator to finish their Hide
 * state. Only after that does it start and await the background's Hide. OnUpdate advances the
 * coroutine once per frame and ends the action when it runs out.
 */
namespace JobStatus.Task
{
    using UnityEngine;
    using System.Collections;

    /// <summary>
    /// ステータス退場アニメーション.
    /// </summary>
    public class ActionClose : CustomAcrionTask
    {
        private IEnumerator enumerator;

        protected override string info { get { return "Close"; } }

        protected override void OnExecute()
        {
            this.enumerator = this.CloseAction();
        }

        protected override void OnUpdate()
        {
            // The enumerator is cleared when exhausted, so EndAction is reached on the same frame
            // the last wait completes.
            if (this.enumerator != null && !this.enumerator.MoveNext())
                this.enumerator = null;

            if (this.enumerator == null)
                this.EndAction();
        }

        /// <summary>
        /// 退場演出.
        /// </summary>
        private IEnumerator CloseAction()
        {
            var owner = StatusManager.UI;
            owner.SetShow(false);
            owner.Character.SetShow(false);

            // ウィンドウシャッター退場演出が終わるまで待つ.
            var animator = owner.UIAnimator;
            while (true)
            {
                // Yielding before the first check gives the animator a frame to act on the changed
                // bool; the loop exits once the Hide state has played through, at normalizedTime 1
                // or more.
                yield return null;

                var info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("Hide") && 1f <= info.normalizedTime)
                    break;
            }

            // ジョブ画像退場演出が終わるまで待つ.
            animator = owner.Character.Animator;
            while (true)
            {
                yield return null;

                var info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("Hide") && 1f <= info.normalizedTime)
                    break;
            }

            // 背景退場演出が終わるまで待つ.
            owner.BG.SetHide();
            animator = owner.BG.Animator;
            while (true)
            {
                yield return null;

                var info = animator.GetCurrentAnimatorStateInfo(0);
                if (info.IsName("Hide") && 1f <= info.normalizedTime)
                    break;
            }
        }
    }
}
