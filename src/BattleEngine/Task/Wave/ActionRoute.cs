/*
 * Shows the route for the current wave as a wave action, then starts the strike troop's music and
 * hides the route. Each route animation is run to completion, yielding one frame per step.
 */
using UnityEngine;
using System.Collections;

namespace BattleEngine.Task.Wave
{
    public class ActionRoute : WaveActionTask
    {
        IEnumerator enumerator;

        public ActionRoute()
        {
        }

        protected override void OnExecute()
        {
            this.enumerator = PlayRoute();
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

        IEnumerator PlayRoute()
        {
            BattleWave wave = BattleManager.Data.Wave;
            BattleEngine.UI.BattleRoute route = BattleManager.UI.Root.Battle.Route;

            // For example, TurningStep true and ChangeRoute false plays StraightRoute and then
            // PlayRoute, while TurningStep false plays only PlayRoute.
            if ((bool)wave.Data.TurningStep)
            {
                if ((bool)wave.Data.ChangeRoute)
                {
                    // These locals named enumerator hide the field only inside their blocks; the
                    // field still holds this routine.
                    IEnumerator enumerator = route.ChangeRoute();
                    while (enumerator.MoveNext()) yield return null;
                }
                else
                {
                    IEnumerator enumerator = route.StraightRoute();
                    while (enumerator.MoveNext()) yield return null;
                }
            }

            // ルート再生
            {
                IEnumerator enumerator = route.PlayRoute();
                while (enumerator.MoveNext()) yield return null;
            }

            Nordatro.SoundController.PlayBGM((int)wave.StrikeTroop.Data.Music);
            BattleManager.UI.Root.Battle.Route.SetActive(false);
        }
    }
}
