/*
 * Plays the result screen's girl cut-in by stepping its ShowGirl enumerator once per update,
 * ending the task when it is exhausted.
 */
using System.Collections;

namespace MissionEngine.Task.Result
{
  public class ActionCutinGirl : ResultActionTask
  {
    private IEnumerator enumerator;

    protected override void OnExecute()
    {
      enumerator = MissionScene.UIResult.Girl.ShowGirl();
    }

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
  }
}
