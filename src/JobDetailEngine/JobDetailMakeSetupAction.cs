/*
 * MakeSetup state: in debug mode it selects the last user job, then loads the background, shows
 * the UI and builds the job parents. MakeParents sets JobDetailMakeSetupFlag, which sends ShowUI.
 * OnStop resets the flag.
 */
using Nordatro;
using NodeCanvas;
using NodeCanvas.Tasks.Actions;
using Menu;

namespace JobDetailEngine
{
  [Category("JobDetail")]
  public class JobDetailMakeSetupAction : ActionTask
  {
    protected override void OnExecute()
    {
      if (JobDetailSceneManager.Instance.debugFlag)
      {
        JobDetailMaker.Instance.Debug();
      }
      JobDetailMaker.Instance.BackgroundEnable(true);
      JobDetailMaker.Instance.UiEnable(true);
      JobDetailMaker.Instance.MakeParents();
    }

    protected override void OnUpdate()
    {
      if (FlagManager.JobDetailMakeSetupFlag)
      {
        JobDetailSceneManager.Instance.SendEvent(JobDetailSceneManager.SceneSendKey.ShowUI);
      }
    }

    protected override void OnStop()
    {
      FlagManager.JobDetailMakeSetupFlag = false;
    }
  }
}
