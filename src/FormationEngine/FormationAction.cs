/*
 * Scene-manager task that starts FormationScene loading on execute. It then polls IsReady every
 * update and switches to that scene once it reports ready.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

namespace FormationEngine
{
  [NodeCanvas.Category("SceneManager")]
  public class FormationAction : Nordatro.SceneActionTask
  {
    protected override void OnExecute()
    {
      SingletonMonoBehaviour<FormationScene>.Instance.LoadStart();
    }

    protected override void OnUpdate()
    {
      if(SingletonMonoBehaviour<FormationScene>.Instance.IsReady)
      {
        SwitchScene(SingletonMonoBehaviour<FormationScene>.Instance);
      }
    }
  }
}
