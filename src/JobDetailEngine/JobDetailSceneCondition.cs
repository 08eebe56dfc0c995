/*
 * A NodeCanvas condition that never passes on polling; it passes only through YieldReturn(true)
 * when a custom event string equals the chosen job detail SceneSendKey name.
 */
using Nordatro;
using NodeCanvas;
using NodeCanvas.Tasks.Conditions;
using JobDetailEngine;
using UnityEngine;

namespace JobDetailEngine
{
  [EventListener("OnCustomEvent")]
  [Category("JobDetail")]
  public class JobDetailSceneCondition : ConditionTask
  {
    [SerializeField]
    public JobDetailSceneManager.SceneSendKey sendKey;

    protected override string info
    {
      get
      {
        return "[" + sendKey.ToString() + "]";
      }
    }

    protected override bool OnCheck()
    {
      return false;
    }

    public void OnCustomEvent(string receivedEvent)
    {
      if (receivedEvent == sendKey.ToString())
      {
        YieldReturn(true);
      }
    }
  }
}
