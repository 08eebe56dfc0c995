/*
 * Shows the loading overlay, fades out the music over one second, and loads the result assets for
 * the confirmed mission's deck, ending the task when loading completes.
 */
using System.Collections;
using Nordatro;
using Model;
using UnityEngine;

namespace MissionEngine.Task.End
{
  public class ActionLoad : EndActionTask
  {
    protected override void OnExecute()
    {
      SceneFront.TryShowLoading(true);
      SoundController.StopBGM(1.0f);

      StartCoroutine(EndLoad());
    }

    private IEnumerator EndLoad()
    {
      Mission mission = MissionScene.Data.Confirm;
      IEnumerator load = state.LoadResultAsset(mission.UserDeck());
      while (load.MoveNext()) yield return null;
      EndAction();
    }
  }
}
