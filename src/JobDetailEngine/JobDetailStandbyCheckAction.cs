/*
 * Checks on every update. When startFlag is false and the state is not already Standby, it sends
 * Standby, so clearing the flag sends Standby once.
 */
using Nordatro;
using NodeCanvas;
using NodeCanvas.Tasks.Actions;
using Menu;

namespace JobDetailEngine
{
  [Category("JobDetail")]
  public class JobDetailStandbyCheckAction : ActionTask
  {
    protected override void OnExecute()
    {
    }

    protected override void OnUpdate()
    {
      if (!JobDetailSceneManager.Instance.startFlag && JobDetailSceneManager.Instance.CurrentStateName != "Standby")
      {
        JobDetailSceneManager.Instance.SendEvent(JobDetailSceneManager.SceneSendKey.Standby);
      }
    }

    protected override void OnStop()
    {
    }
  }
}
