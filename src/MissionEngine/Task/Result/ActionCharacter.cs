/*
 * Shows or hides the result screen's character panel according to type, stepping the panel's
 * sequence once per update and ending the task when it finishes.
 */
using System.Collections;

namespace MissionEngine.Task.Result
{
  public class ActionCharacter : ResultActionTask
  {
    public enum Type
    {
      Show,
      Hide
    }

    private IEnumerator enumerator;
    public Type type;

    protected override string info
    {
      // Node label built from the chosen type, for example "Character [Hide]".
      get { return "Character [" + type.ToString() + "]"; }
    }

    protected override void OnExecute()
    {
      switch (type)
      {
        case Type.Show:
          enumerator = ShowAction();
          break;
        case Type.Hide:
          enumerator = HideAction();
          break;
        default:
          enumerator = null;
          break;
      }
    }

    protected override void OnUpdate()
    {
      // A null sequence, which an unmatched type leaves behind, ends the task on its first update.
      if (enumerator != null && !enumerator.MoveNext()) { enumerator = null; }
      if (enumerator == null) { EndAction(); }
    }

    private IEnumerator ShowAction()
    {
      IEnumerator show = MissionScene.UIResult.Character.ShowCharacter();
      while (show.MoveNext()) yield return null;
    }

    private IEnumerator HideAction()
    {
      IEnumerator hide = MissionScene.UIResult.Character.HideCharacter();
      while (hide.MoveNext()) yield return null;
    }

  }
}
