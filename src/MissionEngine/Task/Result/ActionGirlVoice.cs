/*
 * On a successful result, plays voice 25 for the first weapon id in the confirmed mission's deck,
 * so that deck must hold at least one weapon. Ends immediately either way.
 */
using Nordatro;

namespace MissionEngine.Task.Result
{
  public class ActionGirlVoice : ResultActionTask
  {
    protected override void OnExecute()
    {
      if (MissionScene.Data.ResultMission.IsSuccess)
      {
        Model.UserDeck userDeck = MissionScene.Data.Confirm.UserDeck();
        int girlId = userDeck.user_weapons[0].weapon_id;
        int voiceId = 25;
        WeaponVoice.Play(girlId, voiceId);
      }
      EndAction();
    }
  }
}
