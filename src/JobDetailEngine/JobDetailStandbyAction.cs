/*
 * Standby state: hides the header, UI and background, destroys all built job objects and unloads
 * the UI. It then waits for startFlag to turn true before sending Load.
 * JobDetailStandbyCheckAction sends Standby when the flag turns false.
 */
using Nordatro;
using NodeCanvas;
using NodeCanvas.Tasks.Actions;
using Menu;

namespace JobDetailEngine
{
  [Category("JobDetail")]
  public class JobDetailStandbyAction : ActionTask
  {
    protected override void OnExecute()
    {
      JobDetailMaker.Instance.HeaderEnable(false);
      JobDetailMaker.Instance.UiEnable(false);
      JobDetailMaker.Instance.BackgroundEnable(false);
      JobDetailMaker.Instance.StateEnd();
      JobDetailMaker.Instance.UI.Unload();
    }

    protected override void OnUpdate()
    {
      if (JobDetailSceneManager.Instance.startFlag)
      {
        JobDetailSceneManager.Instance.SendEvent(JobDetailSceneManager.SceneSendKey.Load);
      }
    }

    protected override void OnStop()
    {
    }
  }
}
