/*
 * Runs one step of the result screen's achievement panel, chosen by the type field: show it, hide
 * it, animate rank experience or animate ruby gain. OnExecute picks the sequence and OnUpdate
 * advances it once per update, ending the task when it is exhausted. An unmatched type leaves the
 * sequence null and ends the task on the first update.
 */
using System.Collections;
using Nordatro;
using MissionEngine.UI;

namespace MissionEngine.Task.Result
{
  public class ActionAchieve : ResultActionTask
  {
    public enum Type
    {
      Show,
      Hide,
      Rank,
      Ruby
    }

    private IEnumerator enumerator;
    public Type type;

    protected override string info
    {
      // Node label built from the chosen type, for example "Achieve [Rank]".
      get { return "Achieve [" + type.ToString() + "]"; }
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
        case Type.Rank:
          enumerator = RankAction();
          break;
        case Type.Ruby:
          enumerator = RubyAction();
          break;
        default:
          enumerator = null;
          break;
      }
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

    private IEnumerator ShowAction()
    {
      IEnumerator show = MissionScene.UIResult.Achieve.ShowAchieve();
      while (show.MoveNext()) yield return null;
    }

    private IEnumerator HideAction()
    {
      IEnumerator hide = MissionScene.UIResult.Achieve.HideAchieve();
      while (hide.MoveNext()) yield return null;
    }

    /// <summary>
    /// Waits in three stages: the rank show animation, the experience Play callback, then until the
    /// experience effect flag clears. The task therefore lasts past both the bar and any trailing
    /// effect.
    /// </summary>
    private IEnumerator RankAction()
    {
      MissionAchieve achieve = MissionScene.UIResult.Achieve;
      IEnumerator show = achieve.ShowRank();
      while (show.MoveNext()) yield return null;
      bool isPlaying = true;
      // The lambda flips the captured flag, and the loop below stops on the first update after the
      // callback has run.
      achieve.Exp.Play(() => { isPlaying = false; });
      while (isPlaying) yield return null;
      while (achieve.Exp.IsEffect) yield return null;
    }

    /// <summary>
    /// Same as RankAction for the ruby display, except there is no wait for a trailing effect.
    /// </summary>
    private IEnumerator RubyAction()
    {
      MissionAchieve achieve = MissionScene.UIResult.Achieve;
      IEnumerator show = achieve.ShowRuby();
      while (show.MoveNext()) yield return null;
      bool isPlaying = true;
      achieve.Ruby.Play(() => { isPlaying = false; });
      while (isPlaying) yield return null;
    }
  }
}
