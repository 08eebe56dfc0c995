/*
 * The base for home actions: it caches the agent's HomeState on init and offers a layoff sequence.
 * That sequence sets the top animator's layoff flag, hides the global UI, and waits for the Layoff
 * animation to finish plus two seconds. It then clears the flag, shows the global UI again and
 * waits for the Show animation to finish.
 */
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections;
using UnityEngine;

namespace HomeEngine.Task
{
    [Category("Maken/Home")]
    public abstract class HomeActionTask : ActionTask
    {
        protected HomeState state;
        /// <summary>
        /// The iterator is static, so it is shared by every subclass instance; SetLayOff only
        /// creates it, and whoever reads it has to step it.
        /// </summary>
        protected static IEnumerator layoff;

        protected override string OnInit()
        {
            state = ownerSystem.agent.GetComponent<HomeState>();
            // In NodeCanvas, returning null from OnInit reports that initialisation succeeded.
            return null;
        }

        protected void SetLayOff()
        {
            layoff = Layoff();
        }

        IEnumerator Layoff()
        {
            var topAnim = HomeScene.Canvas.Top.Animator;
            topAnim.SetBool("layoff", true);

            var uiGlobal = Global.UI.Manager.Instance;
            if(uiGlobal != null) {
                var hideMenu = uiGlobal.HideGlobal(true);
                while(hideMenu.MoveNext()) {
                    yield return null;
                }
            }

            AnimatorStateInfo info;
            while(true) {
                info = topAnim.GetCurrentAnimatorStateInfo(0);
                // A normalizedTime of 1 or more means the clip has played through once; checking
                // the name keeps a previous state's time from ending the wait early.
                if(info.IsName("Layoff") && 1f <= info.normalizedTime) {
                    break;
                }
                yield return null;
            }

            // Each step yields first and then subtracts the frame delta, so at 60 FPS the pause
            // lasts about 120 frames.
            float wait = 2f;
            while(0f < wait) {
                yield return null;
                wait -= Time.deltaTime;
            }
            topAnim.SetBool("layoff", false);

            if(uiGlobal != null) {
                var showMenu = uiGlobal.HideGlobal(false);
                while(showMenu.MoveNext()) {
                    yield return null;
                }
            }

            while(true) {
                info = topAnim.GetCurrentAnimatorStateInfo(0);
                if(info.IsName("Show") && 1f <= info.normalizedTime) {
                    break;
                }
                yield return null;
            }
        }
    }
}
