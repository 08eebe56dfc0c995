/*
 * Graph action that closes the draw-effect sequence. It succeeds only after the last drawn weapon:
 * it first clears the drop animator, then runs the draw's asset unload to completion, then hides
 * the animator. It fails for any earlier weapon.
 */
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GachaEngine
{
    [Category("Nordatro/Gacha/Effect")]
    public abstract class EffectActionTask : ActionTask
    {
    }

    public class EffectFinishAction : EffectActionTask
    {
        protected override void OnExecute()
        {
            var draw = DrawGacha.Instance;

            // With 10 weapons this passes only at DrawIndex 9.
            if (draw.DrawIndex + 1 == draw.Result.user_weapons.Length)
            {
                StartCoroutine(Finish());
            }
            else
            {
                EndAction(false);
            }
        }

        protected override void OnStop()
        {
            Setting.SetFPS(20);
        }

        IEnumerator Finish()
        {
            GachaScene.UIDrop.Animator.ClearWeapon();
            GachaScene.UIDrop.Animator.ClearEffect();
            var unload = DrawGacha.Instance.AssetUnload();

            while (unload.MoveNext())
            {
                yield return null;
            }

            GachaScene.UIDrop.Animator.SetActive(false);
            EndAction();
        }
    }
}
