/*
 * Fades the result curtain to transparent or to opaque over 0.3 seconds according to type. The
 * task ends after the fade's callback fires. Opening reads ResultMission.IsSuccess, so the result
 * must be stored before Open runs. Closing fades out the music while the curtain goes opaque.
 */
using System.Collections;
using DG.Tweening;
using Nordatro;
using Sound = Nordatro.Sound;
using MissionEngine.UI;

namespace MissionEngine.Task.Result
{
  public class ActionCurtain : ResultActionTask
  {
    public enum Type
    {
      Open,
      Close
    }

    private IEnumerator enumerator;

    public Type type;

    protected override string info
    {
      get { return "Curtain [" + type.ToString() + "]"; }
    }

    protected override void OnExecute()
    {
      switch (type)
      {
        case Type.Open:
          enumerator = CurtainOpen();
          break;
        case Type.Close:
          enumerator = CurtainClose();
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

    /// <summary>
    /// Success starts the winner music and any other result plays the defeat sound, both only after
    /// the curtain is fully transparent.
    /// </summary>
    private IEnumerator CurtainOpen()
    {
      ResultCurtain curtain = MissionScene.UIResult.Curtain;
      bool isTween = true;
      curtain.TweenAlpha(0f, 0.3f, () => { isTween = false; });
      while (isTween) yield return null;
      // The curtain is deactivated only once it has reached zero alpha.
      curtain.SetActive(false);
      if (MissionScene.Data.ResultMission.IsSuccess)
      {
        SoundController.PlayBGM(Sound.BGM.Winner);
      }
      else
      {
        SoundController.PlaySE(Sound.SE.Defeat);

      }
    }

    private IEnumerator CurtainClose()
    {
      SoundController.StopBGM(0.3f);
      ResultCurtain curtain = MissionScene.UIResult.Curtain;
      // Activated before the tween so the curtain is on while it fades to full alpha.
      curtain.SetActive(true);
      bool isTween = true;
      curtain.TweenAlpha(1f, 0.3f, () => { isTween = false; });
      while (isTween) yield return null;
    }

  }
}
