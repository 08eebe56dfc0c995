/*
 * Sets up the return-home effect with the confirmed mission's deck, activates the receiver UI at
 * zero alpha, hides the loading overlay and ends at once.
 */
using Nordatro;
using Model;
using UnityEngine;
using Ease = DG.Tweening.Ease;

namespace MissionEngine.Task.End
{
  public class ActionSetup : EndActionTask
  {
    protected override void OnExecute()
    {
      Mission mission = MissionScene.Data.Confirm;
      MissionScene.UIEffect.SetActive(true);
      MissionScene.UIEffect.ReturnHome.SetActive(true);
      MissionScene.UIEffect.ReturnHome.Setup(mission.UserDeck());
      MissionScene.UI.Receiver.SetActive(true);
      MissionScene.UI.Receiver.TweenAlpha(0f, 0f);
      SceneFront.TryShowLoading(false);
      EndAction();
    }
  }
}
