/*
 * Activates the receiver UI at full alpha, hides the result UI and ends at once.
 */
namespace MissionEngine.Task.Result
{
  public class ActionFinish : ResultActionTask
  {
    protected override void OnExecute()
    {
      MissionScene.UI.Receiver.SetActive(true);
      MissionScene.UI.Receiver.TweenAlpha(1f, 0f);
      MissionScene.UIResult.SetActive(false);
      EndAction();
    }
  }
}
