/*
 * Plays a sound effect and a voice, then steps the return-home effect one update at a time until
 * it ends, and finishes the task.
 */
using System.Collections;
using Nordatro;
using Sound = Nordatro.Sound;
using UnityEngine;

namespace MissionEngine.Task.End
{
  public class ActionEffect : EndActionTask
  {
    private IEnumerator enumerator;

    protected override void OnExecute()
    {
      enumerator = Effect();
    }

    /// <summary>
    /// Once the sequence is exhausted the field is null, and EndAction runs on that update.
    /// </summary>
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

    private IEnumerator Effect()
    {
      SoundController.PlaySE(Sound.SE.MakenAcquisition);
      SoundController.PlayVoice(2001, 51);
      IEnumerator show = MissionScene.UIEffect.ReturnHome.ShowEffect();
      while (show.MoveNext()) yield return null;
      EndAction();
    }
  }
}
